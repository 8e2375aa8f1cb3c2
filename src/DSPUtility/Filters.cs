using System;
using System.Buffers.Binary;
using System.Collections.Generic;

namespace DSPUtility.Filters
{
    /// <summary>
    /// One stage of sample processing; it keeps its own history between calls.
    /// </summary>
    public interface IAudioFilter
    {
        double Process(double sample);
        void Reset();
    }

    /// <summary>
    /// Runs 16-bit little-endian signed samples through every filter, in the order added.
    /// </summary>
    public class AudioFilterCollection
    {
        private readonly List<IAudioFilter> filters = new List<IAudioFilter>();

        public void Add(IAudioFilter filter)
        {
            filters.Add(filter);
        }

        public void ResetFilters()
        {
            foreach (IAudioFilter filter in filters)
            {
                filter.Reset();
            }
        }

        /// <summary>
        /// Data of any bit depth other than 16 comes back unchanged.
        /// </summary>
        public byte[] ApplyFilters(byte[] data, int bitsPerSample)
        {
            if (bitsPerSample != 16) { return data; }

            byte[] result = (byte[])data.Clone();
            for (int i = 0; i + 1 < result.Length; i += 2)
            {
                double sample = BinaryPrimitives.ReadInt16LittleEndian(result.AsSpan(i));
                foreach (IAudioFilter filter in filters)
                {
                    sample = filter.Process(sample);
                }
                short clamped = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(sample)));
                BinaryPrimitives.WriteInt16LittleEndian(result.AsSpan(i), clamped);
            }
            return result;
        }
    }

    /// <summary>
    /// First-order DC-blocking high-pass: y = x - x_prev + a * y_prev, with a cut-off of a few hertz
    /// at any sample rate.
    /// </summary>
    public class DCOffsetRemoveFilter : IAudioFilter
    {
        private const double cutoffHz = 5.0;
        private readonly double a;
        private double previousInput;
        private double previousOutput;

        public DCOffsetRemoveFilter(int sampleRate)
        {
            a = 1.0 - (2.0 * Math.PI * cutoffHz / sampleRate);
        }

        public double Process(double sample)
        {
            double output = sample - previousInput + a * previousOutput;
            previousInput = sample;
            previousOutput = output;
            return output;
        }

        public void Reset()
        {
            previousInput = 0;
            previousOutput = 0;
        }
    }
}
