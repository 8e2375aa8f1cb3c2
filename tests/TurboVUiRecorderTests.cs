using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using NAudio.Wave;
using PlatformStubs;
using TurboVUi;
using TurboVUiAudioLib;
using Xunit;

public class TurboVUiRecorderTests
{
    /// <summary>
    /// Each test instance writes its own uniquely named WAV file.
    /// </summary>
    private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
    private readonly PCMAudioFormat format = new PCMAudioFormat { sampleRate = 16000, bitsPerSample = 16 };
    private readonly List<(byte[] data, int number)> packets = new List<(byte[], int)>();
    private readonly List<RECORDERSTATE> states = new List<RECORDERSTATE>();

    public TurboVUiRecorderTests()
    {
        // One second of a 440 Hz tone on a constant offset of +8000.
        using (var writer = new WaveFileWriter(path, new WaveFormat(16000, 16, 1)))
        {
            for (int i = 0; i < 16000; i++)
            {
                // 8000 + 8000 sin stays within 0 to 16000, so the cast to short cannot overflow,
                // and the raw mean is about 8000.
                short sample = (short)(8000 + 8000 * Math.Sin(2 * Math.PI * 440 * i / 16000));
                writer.Write(BitConverter.GetBytes(sample), 0, 2);
            }
        }
    }

    private TurboVUiRecorder Recorder(StandInAudio audio, bool keepMicOpen)
    {
        var recorder = new TurboVUiRecorder(audio, format, TimeSpan.FromMilliseconds(100), keepMicOpen);
        recorder.OnRecordNewData += (sender, aid, data, number) => { lock (packets) { packets.Add((data, number)); } };
        recorder.OnRecorderStateChange += (state, aid) => states.Add(state);
        return recorder;
    }

    [Fact]
    public void RecordsNumberedPacketsWithTheOffsetRemoved()
    {
        var recorder = Recorder(new StandInAudio(path), false);
        recorder.StartRecording(new AudioID(7, 1, 1));
        Thread.Sleep(1000);
        recorder.StopRecording();

        // About ten buffers arrive in one second; at least 3 leaves slack for timing.
        Assert.True(packets.Count >= 3);
        Assert.Equal(Enumerable.Range(0, packets.Count), packets.Select(p => p.number));
        byte[] data = packets.SelectMany(p => p.data).ToArray();
        // Skips the first 1600 samples (100 ms at 16 kHz) while the offset removal settles, then
        // expects a mean near 0 instead of about 8000.
        double mean = Enumerable.Range(1600, data.Length / 2 - 1600).Average(i => BitConverter.ToInt16(data, i * 2));
        Assert.InRange(mean, -300, 300);
        Assert.Equal(new[] { RECORDERSTATE.RECORDING, RECORDERSTATE.IDLE }, states);
    }

    [Fact]
    public void WithoutAnInputDeviceStartThrows()
    {
        var recorder = Recorder(new StandInAudio(), false);

        Exception ex = Assert.Throws<Exception>(() => recorder.StartRecording(new AudioID(7, 1, 1)));
        Assert.Equal("No input device selected", ex.Message);
        // The failed start must not report RECORDING.
        Assert.Empty(states);
    }

    [Fact]
    public void KeptOpenMicGivesOneBufferAfterStop()
    {
        var recorder = Recorder(new StandInAudio(path), true);
        recorder.StartRecording(new AudioID(7, 1, 1));
        Thread.Sleep(350);
        recorder.StopRecording();
        int atStop;
        lock (packets) { atStop = packets.Count; }
        Thread.Sleep(500);
        recorder.Dispose();

        // Exactly one more packet arrives after StopRecording; the 500 ms that follow would hold
        // about five more buffers, and none of them may be delivered.
        Assert.Equal(atStop + 1, packets.Count);
    }
}
