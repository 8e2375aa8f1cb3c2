using System;
using System.IO;
using System.Threading;

using PlatformStubs;
using Shared;
using TurboVUi;
using TurboVUiAudioLib;

// Hands the stand-ins to the library and runs its streaming jobs:
// dotnet run --project example -- <PCM WAV file> <attachment file> <output folder>
public class Program
{
    public static void Main(string[] args)
    {
        // Any count other than three prints the usage and returns before any folder is created.
        if (args.Length != 3)
        {
            Console.WriteLine("usage: dotnet run --project example -- <PCM WAV file> <attachment file> <output folder>");
            return;
        }
        string wavPath = args[0];
        string attachmentPath = args[1];
        string outputFolder = args[2];
        Directory.CreateDirectory(outputFolder);

        var user = new User { id = 1, name = "Example" };
        var audio = new StandInAudio(wavPath);
        // An AutoResetEvent rearms itself after releasing a waiter, so this one event can gate all
        // three jobs in turn.
        var idle = new AutoResetEvent(false);

        // 1. The WAV file streamed as if spoken live.
        var streamer = new VOIP_FileStreamer(audio, new AudioID(user, 1, 1), wavPath);
        using (var output = new AsyncFileStream(Path.Combine(outputFolder, "streamed.raw")))
        {
            streamer.OnFileStreamerNewData += (sender, aid, data, number, position) =>
            {
                output.Write(data);
                Console.WriteLine("streamed packet " + number + ": " + data.Length + " bytes at " + position.ToString("0.000"));
            };
            // IDLE is the only state that releases Main; steps 2 and 3 end the same way.
            streamer.OnFileStreamerStateChange += (sender, aid, state) => { if (state == FILESTREAMERSTATE.IDLE) { idle.Set(); } };
            streamer.StartStreaming();
            idle.WaitOne();
        }

        // 2. One second recorded from the stand-in microphone, which hears the same file.
        var format = new PCMAudioFormat { sampleRate = streamer.WaveFormat.SampleRate, bitsPerSample = streamer.WaveFormat.BitsPerSample };
        // The recorder uses the sample rate and bit depth that the streamer above read from the
        // WAV header.
        using (var output = new AsyncFileStream(Path.Combine(outputFolder, "recorded.raw")))
        using (var recorder = new TurboVUiRecorder(audio, format, false))
        {
            recorder.OnRecordNewData += (sender, aid, data, number) =>
            {
                output.Write(data);
                Console.WriteLine("recorded packet " + number + ": " + data.Length + " bytes");
            };
            recorder.OnRecorderStateChange += (state, aid) => { if (state == RECORDERSTATE.IDLE) { idle.Set(); } };
            recorder.StartRecording(new AudioID(user, 2, 1));
            Thread.Sleep(1000);
            recorder.StopRecording();
            idle.WaitOne();
        }

        // 3. The attachment, a .JPG scaled to fit 800 x 800 and turned upright first.
        var attachmentStreamer = new Attachment_FileStreamer(new StandInAttachment(), new AttachmentID(1, Path.GetFileName(attachmentPath)), attachmentPath, true, AttachmentResizing.ScaleToFit, 800, 800, false);
        using (var output = new AsyncFileStream(Path.Combine(outputFolder, Path.GetFileName(attachmentPath))))
        {
            attachmentStreamer.OnAttachmentFileStreamerNewData += (sender, id, data, number, isPermanent) =>
            {
                output.Write(data);
                Console.WriteLine("attachment chunk " + number + ": " + data.Length + " bytes");
            };
            attachmentStreamer.OnAttachmentFileStreamerStateChange += (sender, id, state, isPermanent) => { if (state == FILESTREAMERSTATE.IDLE) { idle.Set(); } };
            attachmentStreamer.StartStreaming();
            idle.WaitOne();
        }
    }
}
