// Stand-in for the platform's audio layer and microphone, handed in by the example and the tests.
// WAV files are read through NAudio; the microphone "hears" a WAV file, looping it in real time.
using System;
using System.Threading;

using NAudio.Wave;

using Shared;

namespace PlatformStubs
{
    public class StandInAudio : IAudio
    {
        private readonly string microphoneWavPath;

        /// <summary>
        /// Without a WAV file for the microphone to hear there is no input device.
        /// </summary>
        public StandInAudio(string microphoneWavPath = null)
        {
            this.microphoneWavPath = microphoneWavPath;
        }

        public IInputAudioDevice GetDefaultInputDevice()
        {
            return microphoneWavPath == null ? null : new Microphone(microphoneWavPath);
        }

        public IWaveFileReader CreateWaveFileReader(string path)
        {
            return new WavReader(path);
        }

        private class WavReader : IWaveFileReader
        {
            private readonly WaveFileReader reader;

            public WavReader(string path)
            {
                reader = new WaveFileReader(path);
                WaveFormat f = reader.WaveFormat;
                Format = new AudioFormat { FormatTag = (WaveFormatTag)f.Encoding, SampleRate = f.SampleRate, Channels = (short)f.Channels, BitsPerSample = (short)f.BitsPerSample };
            }

            public AudioFormat Format { get; private set; }

            public long Length { get { return reader.Length; } }

            public int Read(byte[] buffer, int offset, int count)
            {
                return reader.Read(buffer, offset, count);
            }

            public void Dispose()
            {
                reader.Dispose();
            }
        }

        private class Microphone : IInputAudioDevice
        {
            private readonly string path;

            public Microphone(string path)
            {
                this.path = path;
            }

            public IAudioInputStream CreateInputStream(AudioFormat format, TimeSpan bufferLength)
            {
                byte[] samples;
                using (var reader = new WaveFileReader(path))
                {
                    samples = new byte[reader.Length];
                    reader.ReadExactly(samples, 0, samples.Length);
                }
                return new MicrophoneStream(samples, (int)(format.AverageBytesPerSecond * bufferLength.TotalSeconds), bufferLength);
            }
        }

        /// <summary>
        /// Raises one buffer of the file every buffer length from a background thread, as a sound
        /// device does, wrapping at the file's end.
        /// </summary>
        private class MicrophoneStream : IAudioInputStream
        {
            private readonly byte[] samples;
            private readonly int bufferBytes;
            private readonly TimeSpan bufferLength;
            private volatile bool disposed;
            private int position;

            public event Action<byte[]> OnData;

            public MicrophoneStream(byte[] samples, int bufferBytes, TimeSpan bufferLength)
            {
                this.samples = samples;
                this.bufferBytes = bufferBytes;
                this.bufferLength = bufferLength;
            }

            public void Start()
            {
                new Thread(Run) { IsBackground = true }.Start();
            }

            private void Run()
            {
                while (true)
                {
                    Thread.Sleep(bufferLength);
                    if (disposed) { return; }

                    byte[] buffer = new byte[bufferBytes];
                    for (int i = 0; i < buffer.Length; i++)
                    {
                        buffer[i] = samples[position];
                        position = (position + 1) % samples.Length;
                    }
                    OnData?.Invoke(buffer);
                }
            }

            public void Dispose()
            {
                disposed = true;
            }
        }
    }
}
