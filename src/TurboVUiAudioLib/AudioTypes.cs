/*
 * Declares the format handed to the recorder and the delegates through which the recorder and
 * VOIP_FileStreamer report new data and state changes.
 */
using TurboVUi;

namespace TurboVUiAudioLib
{
    public class PCMAudioFormat
    {
        public int sampleRate;
        public int bitsPerSample;
    }

    public delegate void OnRecordNewDataDel(TurboVUiRecorder sender, AudioID aid, byte[] data, int packetNumber);

    public delegate void OnRecorderStateChangeDel(RECORDERSTATE state, AudioID aid);

    /// <summary>
    /// In the tests, position is where the packet starts as a fraction of the sample data, for
    /// example 0.4 for a packet at byte 4000 of 10000.
    /// </summary>
    public delegate void OnFileStreamerNewDataDel(VOIP_FileStreamer sender, AudioID aid, byte[] data, int packetNumber, float position);

    public delegate void OnFileStreamerStateChangeDel(VOIP_FileStreamer sender, AudioID aid, FILESTREAMERSTATE state);
}
