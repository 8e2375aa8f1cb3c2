using System;
using System.Threading;

using FileLogLib;

namespace TurboVUiAudioLib
{
	using Shared;

	//Used for the special case in which the audio must play back to the user upon press as if the user was streaming into the device
	public class VOIP_FileStreamer
	{
        public AudioFormat WaveFormat { get; private set; }
        public TurboVUi.AudioID audioId = new TurboVUi.AudioID();
		private uint recordingPosition;
		private int packetCounter;

		private bool IsStreaming;
		private Thread streamerThread;

		private byte[] pcmData;

		public event OnFileStreamerNewDataDel OnFileStreamerNewData;

		public TurboVUi.FILESTREAMERSTATE State { get; private set; } = TurboVUi.FILESTREAMERSTATE.IDLE;

		public event OnFileStreamerStateChangeDel OnFileStreamerStateChange;

		/// <summary>
		/// Loads the whole PCM file into memory; non-PCM formats throw.
		/// </summary>
		public VOIP_FileStreamer(IAudio audio, TurboVUi.AudioID aid, string filePath)
		{
			audioId = aid;
			using (var waveFileReader = audio.CreateWaveFileReader(filePath))
			{
				if (waveFileReader.Format.FormatTag != WaveFormatTag.PCM)
				{
					throw new Exception("VOIP_FileStreamer cant support FormatTag: " + waveFileReader.Format.FormatTag.ToString());
				}
				WaveFormat = waveFileReader.Format;
				pcmData = new byte[waveFileReader.Length];
				int read = 0, n;
				while (read < pcmData.Length && (n = waveFileReader.Read(pcmData, read, pcmData.Length - read)) > 0) { read += n; }
			}
		}

		public void StartStreaming()
		{
			StartStreaming(0);
		}

		public void StartStreaming(float pos)
		{
			SetPosition(pos);
			if (!IsStreaming)
			{
				// A second start while streaming only moves the position and starts no new thread.
				IsStreaming = true;
				Thread thread = new Thread(new ParameterizedThreadStart(FileStreamerThread))
				{
					Name = "VOIP_Alvas FileStreamerThread",
					IsBackground = true
				};
				streamerThread = thread;
				thread.Start();
			}
		}

		//Seperate thread to prevent blocking of UI
		private void FileStreamerThread(object obj)
		{
			FileLog.Debug("Thread Start: FileStreamerThread");

			UpdateState();

			packetCounter = 0;
			// With 16 kHz 16-bit mono (32000 bytes/s), 4000-byte packets give 8 per second and a
			// 125 ms delay, which matches real time.
			int packetPayloadSize = 4000;
			float packetsPerSecond = (float)WaveFormat.AverageBytesPerSecond / packetPayloadSize;
			int delayMs = (int)(1000 / packetsPerSecond);

			while ((recordingPosition < pcmData.Length) && IsStreaming)
			{
				//Simulate actual stream
				Thread.Sleep(delayMs);
				// A thread stopped and then replaced by a new start leaves the stream to the new one.
				if (streamerThread != Thread.CurrentThread) { return; }

				// The last packet is shorter when fewer than 4000 bytes remain.
				uint packetPayloadLength = (uint)((packetPayloadSize < pcmData.Length - recordingPosition) ? packetPayloadSize : pcmData.Length - recordingPosition);
				byte[] tmp = new byte[packetPayloadLength];
				Array.Copy(pcmData, recordingPosition, tmp, 0, packetPayloadLength);

				if (tmp.Length > 0)
				{
					OnFileStreamerNewData?.Invoke(this, audioId, tmp, packetCounter, GetPosition());
				}
				recordingPosition += packetPayloadLength;
				packetCounter++;
			}
			IsStreaming = false;
			UpdateState();
		}

		/* Set pos to value between 0.0f and 1.0f */
		public void SetPosition(float pos)
		{
			if (pos < 0.0f) { pos = 0.0f; }
			if (pos > 1.0f) { pos = 1.0f; }

			// Rounds to a whole sample of every channel so a seek never lands mid-sample.
			float sampleCount = pcmData.Length / (WaveFormat.Channels * WaveFormat.BitsPerSample / 8);
			recordingPosition = ((uint)(sampleCount * pos)) * (uint)(WaveFormat.Channels * WaveFormat.BitsPerSample / 8);
		}

		/* Returns a value between 0.0f and 1.0f */
		public float GetPosition()
		{
			return (float)recordingPosition / pcmData.Length;
		}

		/// <summary>
		/// The thread sees the flag at its next loop and then reports IDLE.
		/// </summary>
		public void Stop()
		{
			IsStreaming = false;
		}

		public void UpdateState()
		{
			if (IsStreaming && State != TurboVUi.FILESTREAMERSTATE.STREAMING)
			{
				State = TurboVUi.FILESTREAMERSTATE.STREAMING;
				OnFileStreamerStateChange?.Invoke(this, audioId, State);
			}

			if (!IsStreaming && State != TurboVUi.FILESTREAMERSTATE.IDLE)
			{
				State = TurboVUi.FILESTREAMERSTATE.IDLE;
				OnFileStreamerStateChange?.Invoke(this, audioId, State);
			}
		}
    }
}
