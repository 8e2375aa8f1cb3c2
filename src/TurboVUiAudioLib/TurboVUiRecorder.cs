/*
 * Captures microphone audio from the selected input device, runs each packet through a DC-offset
 * filter and raises the new-data event with the current AudioID and a packet counter.
 * StartRecording opens a fresh input stream, or with keepMicOpen reuses one that is already open;
 * StopRecording stops at once or after RecordOvertimeMs through a timer, and ForceStop ends
 * recording and releases the stream unless it is kept open. The timer and the stream are guarded
 * by lock(this), and UpdateState raises the state event only when recording starts or ends.
 */
using System;
using System.Threading;

using FileLogLib;

using Shared;

namespace TurboVUiAudioLib
{
	using TurboVUi;

	public class TurboVUiRecorder : IDisposable
	{
		private delegate void StartRecordingDel(AudioID aid);
		public bool LogDebug;

		private int packetCounter;

		public int RecordOvertimeMs { get; set; }

		public PCMAudioFormat AudioFormat { get; private set; }

		private IAudioInputStream inputStream;

		public bool IsRecording { get; private set; }

		public event OnRecordNewDataDel OnRecordNewData;

		public RECORDERSTATE state { get; private set; }

		public event OnRecorderStateChangeDel OnRecorderStateChange;

		public TurboVUi.AudioID aid { get; private set; }

		private Timer stopTimer;

		private ManualResetEvent dataEvent = new ManualResetEvent(false);

		private bool keepMicOpen;
		private bool gotLastPacket;
		private TimeSpan bufferLen;
		private IAudio audio;
		private DateTime lastPacketRx = DateTime.MinValue;
		private DSPUtility.Filters.AudioFilterCollection filterCollection = new DSPUtility.Filters.AudioFilterCollection();

		/// <summary>
		/// Uses a 200 ms input buffer by default.
		/// </summary>
		public TurboVUiRecorder(IAudio audio, PCMAudioFormat audioFormat, bool keepMicOpen)
			: this(audio, audioFormat, TimeSpan.FromMilliseconds(200), keepMicOpen)
		{ }

		public TurboVUiRecorder(IAudio audio, PCMAudioFormat audioFormat, TimeSpan bufferLen, bool keepMicOpen)
		{
			if (audio == null) { throw new ArgumentNullException(nameof(audio)); }
			if (audioFormat == null) { throw new ArgumentNullException("AudioFormat cannot be null."); }
			if (bufferLen.TotalMilliseconds < 0) { throw new ArgumentOutOfRangeException("Buffer size cannot be negative."); }
			this.audio = audio;
			this.bufferLen = bufferLen;

			IsRecording = false;
			AudioFormat = audioFormat;
			state = RECORDERSTATE.IDLE;
			RecordOvertimeMs = 0;
			this.keepMicOpen = keepMicOpen;
			// Starts with the default input device; the DeviceId setter can replace it before
			// StartRecording.
			DeviceId = audio.GetDefaultInputDevice();

            // The filter keeps state between packets; StartRecording resets it so one recording
            // does not carry into the next.
            filterCollection.Add(new DSPUtility.Filters.DCOffsetRemoveFilter(audioFormat.sampleRate)); 
		}

		~TurboVUiRecorder()
		{ Dispose(); }

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			// DisposeRecorder runs after ForceStop because ForceStop leaves the stream open when
			// keepMicOpen is set.
			ForceStop();
			DisposeRecorder();
		}

		public int UID { get; set; }

        public IInputAudioDevice DeviceId { get; set; }

        public void StartRecording(AudioID aid)
		{
			if (aid == null)
			{
				return;
			}

			lock (this)
			{
				try
				{
					// Ends any previous recording and cancels a pending overtime stop before the
					// new AudioID takes effect.
					ForceStop();
					if (keepMicOpen && inputStream != null)
					{
						// A kept-open stream with no callback for more than 10 seconds is taken as
						// stalled, so it is disposed and recreated below.
						if (DateTime.Now.Subtract(lastPacketRx).TotalSeconds > 10)
						{
							FileLog.Error("StartRecording_Internal: No data returned. Resetting mic");
							DisposeRecorder();
						}
					}
					IsRecording = true;
					gotLastPacket = false;
					packetCounter = 0;
					this.aid = aid;

					filterCollection.ResetFilters();

					// A new stream is made when none exists or the mic is not kept open; otherwise
					// the open stream keeps delivering into the callback.
					if (inputStream == null || keepMicOpen == false)
					{
						if (DeviceId == null) { throw new Exception("No input device selected"); }
						// Captures mono at the configured sample rate and bit depth.
						Shared.AudioFormat format = Shared.AudioFormat.CreatePCM(AudioFormat.sampleRate, 1, (short)AudioFormat.bitsPerSample);
						inputStream = DeviceId.CreateInputStream(format, bufferLen);
						inputStream.OnData += waveInRecorder_OnRecordData;
						if (LogDebug) { FileLog.Debug("VOIP_Recorder.StartRecording()"); }

						dataEvent.Reset();
						inputStream.Start();
					}
				}              
				catch (Exception ex)
				{
					FileLog.Error("VOIP_Recorder.StartRecording: " + ex.ToString());
					IsRecording = false;
					DisposeRecorder();
					throw ex;
				}
				dataEvent.Reset();
			}

			UpdateState();
		}


        /// <summary>
        /// With keepMicOpen, packets pass while recording plus one more after recording stops, then
        /// are dropped until the next start; without it every packet passes.
        /// </summary>
        private void waveInRecorder_OnRecordData(byte[] data)
        {
            lastPacketRx = DateTime.Now;
            if (keepMicOpen == false || (keepMicOpen && (IsRecording || gotLastPacket == false)))
            {
                // The first packet after a stop sets gotLastPacket but is still forwarded.
                if (IsRecording == false && gotLastPacket == false)
                {
                    gotLastPacket = true;
                }

                if (data.Length > 0)
                {
                    dataEvent.Set();
                    byte[] tmpData = filterCollection.ApplyFilters(data, AudioFormat.bitsPerSample);

                    // An empty filter result is not sent and does not advance the counter.
                    if (tmpData.Length > 0)
                    {
                        OnRecordNewData?.Invoke(this, aid, tmpData, packetCounter);
                        packetCounter++;
                    }
                }
            }
        }

        public void StopRecording()
		{
			// During the overtime the stream keeps capturing and forwarding audio.
			if (RecordOvertimeMs > 0)
			{
				lock (this)
				{
					DestroyStopTimer();
					// The period equals the delay, but the callback disposes the timer, so the
					// stop effectively fires once.
					stopTimer = new Timer(StopTimerCallback, null, RecordOvertimeMs, RecordOvertimeMs);
				}
			}
			else
			{
				DestroyStopTimer();
				StopTimerCallback(null);
			}
		}

		private void StopTimerCallback(object state)
		{
			// Disposes the timer first so it cannot fire a second stop.
			DestroyStopTimer();
			ForceStop();
		}

		private void DestroyStopTimer()
		{
			lock (this)
			{
				if (stopTimer != null)
				{
					stopTimer.Dispose();
					stopTimer = null;
				}
			}
		}

		public void ForceStop()
		{
			if (LogDebug) { FileLog.Debug("VOIP_Recorder.ForceStop()"); }
			dataEvent.Set();
			DestroyStopTimer();
			// With keepMicOpen the stream stays open here, and the callback forwards one more
			// packet.
			IsRecording = false;
			try
			{
				if (keepMicOpen == false)
				{
					DisposeRecorder();
				}
			}
			catch (Exception ex)
			{
				FileLog.Error("ForceStop: " + ex.ToString());
			}
			UpdateState();
		}

		private void DisposeRecorder()
		{
			lock (this)
			{
				try
				{
					if (inputStream != null) 
					{ 
						// Unsubscribes before disposing so the stream cannot call back into this
						// object afterwards.
						inputStream.OnData -= waveInRecorder_OnRecordData;
						inputStream.Dispose(); 
					}
				}
				catch (Exception ex)
				{
					FileLog.Error("DisposeRecorder: " + ex.ToString());
				}
                // Cleared even when Dispose throws, so the next StartRecording builds a new
                // stream.
                inputStream = null;
			}
		}

		/// <summary>
		/// Raises the event only on a change, passing the AudioID of the latest recording.
		/// </summary>
		public void UpdateState()
		{
			if (IsRecording && state != RECORDERSTATE.RECORDING)
			{
				state = RECORDERSTATE.RECORDING;
				OnRecorderStateChange?.Invoke(state, aid);
			}

			if (!IsRecording && state != RECORDERSTATE.IDLE)
			{
				state = RECORDERSTATE.IDLE;
				OnRecorderStateChange?.Invoke(state, aid);
			}
		}
    }
}
