/*
 * Reads an attachment file entirely into memory, first writing a scaled and rotated copy to a
 * temporary file when a JPG is to be resized. StartStreaming sets the start position and launches
 * one background thread that emits chunks of up to 32000 bytes about every 10 ms through the
 * new-data event, with a packet counter that starts at zero. The thread raises the state-change
 * event when streaming starts and again when it ends, and Stop both ends the loop and deletes the
 * temporary copy.
 */
using System;
using System.Threading;
using System.IO;

namespace Shared
{
	using TurboVUi;
	public class Attachment_FileStreamer
	{
		public AttachmentID attachment_id = new AttachmentID();
		private const int chunkSize = 32000;
		private uint attachmentPosition;

		private ushort packetCounter;

		private bool IsStreaming;
		private Thread streamerThread;

		private byte[] data;
		private bool isPermanent;

		public event OnAttachmentFileStreamerNewDataDel OnAttachmentFileStreamerNewData;

		public FILESTREAMERSTATE State { get; private set; } = FILESTREAMERSTATE.IDLE;

		public event OnAttachmentFileStreamerStateChangeDel OnAttachmentFileStreamerStateChange;

		private string	_tempFile = "";

		public Attachment_FileStreamer(IAttachment attachment, AttachmentID attachment_id, string filePath, bool exifRotate, AttachmentResizing attachmentScaling, float width, float height, bool isPermanent)
		{
			this.attachment_id = attachment_id;
			this.isPermanent = isPermanent;

			bool IsJPG = false;
			// ToUpper makes the match case-insensitive, but only the ".JPG" extension counts as a
			// JPG here.
			if (Path.GetExtension(filePath).ToUpper() == ".JPG")
			{
				IsJPG = true;
			}
			if ((attachmentScaling != AttachmentResizing.None) && IsJPG)
            {
				string tmpFile = getTempFileName(filePath);
				FileLogLib.FileLog.Debug("Attachment_FileStreamer tmpFile:" + tmpFile);
				// On failure the original file is streamed unscaled.
				if (attachment.ScaleAndRotateImage(filePath, tmpFile, exifRotate, attachmentScaling, width, height))
				{
					FileLogLib.FileLog.Debug("Attachment_FileStreamer ScaleAndRotateImage Success.");
					// Recorded only on success, so Stop deletes only a file this object produced.
					_tempFile = tmpFile;
					prepareReader(attachment, tmpFile);
				}
                else
                {
					FileLogLib.FileLog.Debug("Attachment_FileStreamer ScaleAndRotateImage Fail.");
					prepareReader(attachment, filePath);
				}
			}
			else
            {
				prepareReader(attachment, filePath);
			}

		}

		/// <summary>
		/// Builds a name like tmp_resized_photo_&lt;UTC time to milliseconds&gt;.jpg in the source
		/// file's directory.
		/// </summary>
		private string getTempFileName(string filePath)
        {
			string ext = Path.GetExtension(filePath);
			string dir = Path.GetDirectoryName(filePath);
			string fileSorce = Path.GetFileNameWithoutExtension(filePath);
			string dateTime = DateTime.UtcNow.ToString("yyyy-MM-dd-HH-mm-ss-fff");
			string dstFile = "tmp_resized_" + fileSorce + "_" + dateTime + ext;
			return Path.Combine(dir, dstFile);
		}

		private void prepareReader(IAttachment attachment, string filePath)
        {
			using (var attachmentReader = attachment.CreateAttachmentFileReader(filePath))
			{
				// Holds the whole file; chunks are later cut from this one buffer.
				data = new byte[attachmentReader.Length];
				attachmentReader.ReadExactly(data, 0, data.Length);
			}
		}

        public void StartStreaming()
		{
			StartStreaming(0);
		}

		/// <summary>
		/// If a thread is already streaming, only the position moves and that thread carries on
		/// from there.
		/// </summary>
		private void StartStreaming(float pos)
		{
			SetPosition(pos);
			if (!IsStreaming)
			{
				IsStreaming = true;
				Thread thread = new Thread(new ParameterizedThreadStart(AttachmentFileStreamerThread))
				{
					Name = "PTPoIP_Alias AttachmentFileStreamerThread",
					IsBackground = true
				};
				streamerThread = thread;
				thread.Start();
			}
		}

		//Seperate thread to prevent blocking of UI
		private void AttachmentFileStreamerThread(object obj)
		{
			FileLogLib.FileLog.Debug("Thread Start: AttachmentFileStreamerThread");

			UpdateState();

			packetCounter = 0;
			// The number of milliseconds between sending chunks in order to provide a "throttling" of the data sent
			int throttlingDelayMs = 10;

			while ((attachmentPosition < data.Length) && IsStreaming)
			{
				//Simulate actual stream
				Thread.Sleep(throttlingDelayMs);
				// A thread stopped and then replaced by a new start leaves the stream to the new one.
				if (streamerThread != Thread.CurrentThread) { return; }

				// Takes a full chunk or the remainder: a 70000-byte file yields 32000, 32000 and
				// 6000 bytes.
				uint packetPayloadLength = (uint)((chunkSize < data.Length - attachmentPosition) ? chunkSize : data.Length - attachmentPosition);
				byte[] tmp = new byte[packetPayloadLength];
				Array.Copy(data, attachmentPosition, tmp, 0, packetPayloadLength);

				if (tmp.Length > 0)
				{
					OnAttachmentFileStreamerNewData?.Invoke(this, attachment_id, tmp, packetCounter, isPermanent);
				}
				// At one chunk per 10 ms the rate is at most about 3.2 MB per second, less the
				// time event handlers take.
				attachmentPosition += packetPayloadLength;
				packetCounter++;
			}

			// Ending normally also calls Stop, so the temporary file is deleted after the last
			// chunk too.
			Stop();
			UpdateState();
		}

		/* Set pos to value between 0.0f and 1.0f */
		public void SetPosition(float pos)
		{
			if (pos < 0.0f) { pos = 0.0f; }
			if (pos > 1.0f) { pos = 1.0f; }

			// The fraction maps to a byte offset, e.g. 0.25 of 1000 bytes gives 250; the cast
			// truncates.
			attachmentPosition = (uint)(data.Length * pos);
		}

		public void Stop()
        {
			// The streaming thread reads this flag before each chunk, so it stops after its
			// current sleep.
			IsStreaming = false;
			// remove temp file
			if (!String.IsNullOrEmpty(_tempFile) && File.Exists(_tempFile))
            {
				File.Delete(_tempFile);
			}
		}

		/// <summary>
		/// Raises the event only on a transition, so repeated calls in the same state are silent.
		/// </summary>
		public void UpdateState()
		{
			if (IsStreaming && State != FILESTREAMERSTATE.STREAMING)
			{
				State = FILESTREAMERSTATE.STREAMING;
				OnAttachmentFileStreamerStateChange?.Invoke(this, attachment_id, State, isPermanent);
			}

			if (!IsStreaming && State != FILESTREAMERSTATE.IDLE)
			{
				State = FILESTREAMERSTATE.IDLE;
				OnAttachmentFileStreamerStateChange?.Invoke(this, attachment_id, State, isPermanent);
			}
		}
	}
}
