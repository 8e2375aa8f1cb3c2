/*
 * Writes 10000 bytes as a 16 kHz, 16-bit mono WAV and streams it through VOIP_FileStreamer, noting
 * each packet's elapsed milliseconds. The tests check the packet split and positions, starting
 * partway through, that restarting while streaming or after Stop still gives one real-time stream
 * with a single STREAMING and IDLE pair, and that a non-PCM file is refused at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

using NAudio.Wave;
using PlatformStubs;
using TurboVUi;
using TurboVUiAudioLib;
using Xunit;

public class VOIP_FileStreamerTests
{
    /// <summary>
    /// 10000 bytes are 5000 16-bit samples, about 0.31 s at 16 kHz.
    /// </summary>
    private readonly byte[] samples = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
    private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");

    public VOIP_FileStreamerTests()
    {
        using (var writer = new WaveFileWriter(path, new WaveFormat(16000, 16, 1)))
        {
            writer.Write(samples, 0, samples.Length);
        }
    }

    /// <summary>
    /// Returns the packets once IDLE is reported, or fails the test after 5 seconds.
    /// </summary>
    private List<(byte[] data, int number, float position, long ms)> Stream(Action<VOIP_FileStreamer> start, List<FILESTREAMERSTATE> states)
    {
        var packets = new List<(byte[], int, float, long)>();
        var watch = Stopwatch.StartNew();
        var idle = new ManualResetEventSlim();
        var streamer = new VOIP_FileStreamer(new StandInAudio(), new AudioID(7, 1, 1), path);
        streamer.OnFileStreamerNewData += (sender, aid, data, number, position) => packets.Add((data, number, position, watch.ElapsedMilliseconds));
        streamer.OnFileStreamerStateChange += (sender, aid, state) =>
        {
            states.Add(state);
            if (state == FILESTREAMERSTATE.IDLE) { idle.Set(); }
        };
        start(streamer);
        Assert.True(idle.Wait(5000));
        return packets;
    }

    [Fact]
    public void StreamsTheSamplesInNumberedPackets()
    {
        var states = new List<FILESTREAMERSTATE>();
        var packets = Stream(streamer => streamer.StartStreaming(0), states);

        // 10000 bytes split as 4000 + 4000 + 2000; a 4000-byte packet holds 2000 samples, 125 ms
        // of audio.
        Assert.Equal(new[] { 4000, 4000, 2000 }, packets.Select(p => p.data.Length));
        Assert.Equal(new[] { 0, 1, 2 }, packets.Select(p => p.number));
        // Each position is the packet's start offset over the data length, for example 4000 /
        // 10000 = 0.4.
        Assert.Equal(new[] { 0f, 0.4f, 0.8f }, packets.Select(p => p.position));
        Assert.Equal(samples, packets.SelectMany(p => p.data));
        Assert.Equal(new[] { FILESTREAMERSTATE.STREAMING, FILESTREAMERSTATE.IDLE }, states);
    }

    [Fact]
    public void StartsAtTheGivenWholeSample()
    {
        // 0.5 of 5000 samples is sample 2500, which is byte 5000; a whole-sample start keeps each
        // 16-bit sample intact.
        var packets = Stream(streamer => streamer.StartStreaming(0.5f), new List<FILESTREAMERSTATE>());

        Assert.Equal(samples.Skip(5000), packets.SelectMany(p => p.data));
    }

    [Fact]
    public void StartingAgainWhileStreamingOrStoppingKeepsOneRealTimeStream()
    {
        var restarts = new Action<VOIP_FileStreamer>[]
        {
            streamer => { streamer.StartStreaming(0); streamer.StartStreaming(0); },
            streamer => { streamer.StartStreaming(0); streamer.Stop(); streamer.StartStreaming(0); },
        };
        foreach (var restart in restarts)
        {
            var states = new List<FILESTREAMERSTATE>();
            var packets = Stream(restart, states);

            Assert.Equal(samples, packets.SelectMany(p => p.data));
            Assert.Equal(new[] { 0, 1, 2 }, packets.Select(p => p.number));
            // Consecutive packets must arrive at least 100 ms apart, so a restart must not add a
            // second pacing loop that sends faster than real time.
            Assert.All(packets.Skip(1).Zip(packets, (next, previous) => next.ms - previous.ms), gap => Assert.True(gap >= 100));
            Assert.Equal(new[] { FILESTREAMERSTATE.STREAMING, FILESTREAMERSTATE.IDLE }, states);
        }
    }

    [Fact]
    public void RefusesAFileThatIsNotPCM()
    {
        // Overwrites the same path with a one-sample IEEE float WAV.
        using (var writer = new WaveFileWriter(path, WaveFormat.CreateIeeeFloatWaveFormat(16000, 1)))
        {
            writer.WriteSample(0.5f);
        }

        // The constructor throws for a non-PCM format tag, before any streaming starts.
        Assert.Throws<Exception>(() => new VOIP_FileStreamer(new StandInAudio(), new AudioID(7, 1, 1), path));
    }
}
