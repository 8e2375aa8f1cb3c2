using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using PlatformStubs;
using Shared;
using SkiaSharp;
using TurboVUi;
using Xunit;

public class Attachment_FileStreamerTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own fresh temp folder and
    /// its own lists.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    private readonly List<(byte[] data, ushort number, bool isPermanent)> chunks = new List<(byte[], ushort, bool)>();
    private readonly List<FILESTREAMERSTATE> states = new List<FILESTREAMERSTATE>();

    /// <summary>
    /// Blocks until the streamer reports IDLE, and fails the test if that takes more than 5
    /// seconds.
    /// </summary>
    private void Stream(string path, bool isPermanent)
    {
        var idle = new ManualResetEventSlim();
        var streamer = new Attachment_FileStreamer(new StandInAttachment(), new AttachmentID(1, Path.GetFileName(path)), path, true, AttachmentResizing.ScaleToFit, 800, 800, isPermanent);
        streamer.OnAttachmentFileStreamerNewData += (sender, id, data, number, permanent) => chunks.Add((data, number, permanent));
        streamer.OnAttachmentFileStreamerStateChange += (sender, id, state, permanent) =>
        {
            states.Add(state);
            if (state == FILESTREAMERSTATE.IDLE) { idle.Set(); }
        };
        streamer.StartStreaming();
        Assert.True(idle.Wait(5000));
    }

    [Fact]
    public void StreamsAFileInNumberedChunks()
    {
        // The multiplier 13 wraps modulo 256 into a varied pattern, so misordered or duplicated
        // chunks would show in the byte comparison.
        byte[] file = Enumerable.Range(0, 70000).Select(i => (byte)(i * 13)).ToArray();
        string path = Path.Combine(folder, "notes.bin");
        File.WriteAllBytes(path, file);

        Stream(path, true);

        // 70000 bytes split as 32000 + 32000 + 6000: full chunks of 32000 bytes, then the
        // remainder.
        Assert.Equal(new[] { 32000, 32000, 6000 }, chunks.Select(c => c.data.Length));
        Assert.Equal(new ushort[] { 0, 1, 2 }, chunks.Select(c => c.number));
        Assert.All(chunks, c => Assert.True(c.isPermanent));
        Assert.Equal(file, chunks.SelectMany(c => c.data));
        Assert.Equal(new[] { FILESTREAMERSTATE.STREAMING, FILESTREAMERSTATE.IDLE }, states);
    }

    [Fact]
    public void AJPGIsScaledAndItsTempFileDeleted()
    {
        string path = Path.Combine(folder, "photo.JPG");
        using (var bitmap = new SKBitmap(1600, 1200))
        using (SKData jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90))
        {
            File.WriteAllBytes(path, jpeg.ToArray());
        }

        Stream(path, false);

        using (var codec = SKCodec.Create(new MemoryStream(chunks.SelectMany(c => c.data).ToArray())))
        {
            Assert.Equal(SKEncodedImageFormat.Jpeg, codec.EncodedFormat);
            Assert.Equal(new SKSizeI(800, 600), codec.Info.Size);
        }
        // The resized copy is written beside the source, so no tmp_resized_* file may remain in
        // the folder after streaming.
        Assert.Empty(Directory.GetFiles(folder, "tmp_resized_*"));
    }

    [Fact]
    public void AJPGThatIsNotAnImageIsStreamedAsItIs()
    {
        string path = Path.Combine(folder, "broken.JPG");
        File.WriteAllText(path, "not an image");

        Stream(path, false);

        Assert.Equal(File.ReadAllBytes(path), chunks.SelectMany(c => c.data));
    }
}
