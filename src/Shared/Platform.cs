using System;
using System.IO;

namespace Shared
{
    /// <summary>
    /// The platform's sound device and WAV file reading, handed in by the library's caller.
    /// </summary>
    public interface IAudio
    {
        /// <summary>
        /// Null when there is no input device.
        /// </summary>
        IInputAudioDevice GetDefaultInputDevice();
        IWaveFileReader CreateWaveFileReader(string path);
    }

    public interface IInputAudioDevice
    {
        IAudioInputStream CreateInputStream(AudioFormat format, TimeSpan bufferLength);
    }

    public interface IAudioInputStream : IDisposable
    {
        event Action<byte[]> OnData;
        void Start();
    }

    public interface IWaveFileReader : IDisposable
    {
        AudioFormat Format { get; }
        /// <summary>
        /// Bytes of sample data.
        /// </summary>
        long Length { get; }
        int Read(byte[] buffer, int offset, int count);
    }

    /// <summary>
    /// The platform's file and image code, handed in by the library's caller.
    /// </summary>
    public interface IAttachment
    {
        bool ScaleAndRotateImage(string source, string destination, bool exifRotate, AttachmentResizing resizing, float width, float height);
        Stream CreateAttachmentFileReader(string path);
    }

    public interface IAttachmentWriter { }

    /// <summary>
    /// WAV format codes.
    /// </summary>
    public enum WaveFormatTag { PCM = 1 }

    public enum AttachmentResizing
    {
        None,
        /// <summary>
        /// Scale to fit within width x height, keeping the proportions.
        /// </summary>
        ScaleToFit
    }

    public class AudioFormat
    {
        public WaveFormatTag FormatTag { get; set; }
        public int SampleRate { get; set; }
        public short Channels { get; set; }
        public short BitsPerSample { get; set; }
        public int AverageBytesPerSecond { get { return SampleRate * Channels * BitsPerSample / 8; } }

        public static AudioFormat CreatePCM(int sampleRate, short channels, short bitsPerSample)
        {
            return new AudioFormat { FormatTag = WaveFormatTag.PCM, SampleRate = sampleRate, Channels = channels, BitsPerSample = bitsPerSample };
        }
    }

    public delegate void OnAttachmentFileStreamerNewDataDel(Attachment_FileStreamer sender, TurboVUi.AttachmentID attachment_id, byte[] data, ushort packetNumber, bool isPermanent);

    public delegate void OnAttachmentFileStreamerStateChangeDel(Attachment_FileStreamer sender, TurboVUi.AttachmentID attachment_id, TurboVUi.FILESTREAMERSTATE state, bool isPermanent);
}
