/*
 * Lets callers queue byte ranges without waiting on the stream, and writes them to the underlying
 * stream from a periodic thread-pool timer. Write adds an entry to a list guarded by a lock on
 * that list. Each timer tick calls Flush, which takes and clears the whole list under that lock,
 * then writes the entries in order and flushes the stream under a lock on the stream. Close marks
 * the object closed so new writes throw, waits for a running tick, writes what is left and closes
 * the inner stream; Dispose and the finalizer both go through Close.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;

using FileLogLib;

namespace Shared
{
    /* Wrapper around file stream to allow for non-blocking writes */
    public class AsyncFileStream : IDisposable
    {
        private List<BufferWrapper> buffers;
        private Stream stream;
        private Timer timer;

        /// <summary>
        /// Creates or truncates the file with exclusive write access, a 1024-byte buffer and
        /// synchronous I/O; the FileStream made here is closed by Close.
        /// </summary>
        public AsyncFileStream(string path)
            : this(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, 1024, false))
        { }

        /// <summary>
        /// Flushes every half second by default.
        /// </summary>
        public AsyncFileStream(Stream stream)
            : this(stream, TimeSpan.FromSeconds(.5))
        { }

        public AsyncFileStream(Stream stream, TimeSpan flushFrequency)
        {
            if (stream == null) { throw new ArgumentNullException("Stream cannot be null."); }
            if (flushFrequency <= TimeSpan.Zero) { throw new ArgumentOutOfRangeException("Flush frequency cannot be negative or zero."); }

            buffers = new List<BufferWrapper>();
            this.stream = stream;

            // A due time of zero runs the first flush at once on a thread-pool thread, then
            // repeats every flushFrequency.
            timer = new Timer(timercallback, null, TimeSpan.Zero, flushFrequency);

            IsClosed = false;
        }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Runs on a thread-pool thread, where an unhandled exception would end the process, so
        /// every exception is logged instead of thrown.
        /// </summary>
        private void timercallback(object state)
        {
            try
            {
                Flush();
            }
            catch (IOException ex)
            {
                FileLog.Error("AsyncFileStream.timercallback: Exception flusing async file stream " + ex);
            }
            catch (Exception ex)
            {
                FileLog.Error(ex.ToString());
            }
        }

        /* Non-blocking write */
        public void Write(byte[] data)
        {
            if (data == null) { throw new ArgumentNullException("Data cannot be null."); }
            if (data.Length == 0) { return; }

            // Copies the range, so the caller may reuse its array as soon as this returns.
            Write(data, 0, data.Length, true);
        }

        /// <summary>
        /// With copy false the array is queued by reference, so the caller must not change it until
        /// a flush has written it.
        /// </summary>
        public void Write(byte[] data, bool copy)
        {
            if (data == null) { throw new ArgumentNullException("Data cannot be null."); }
            if (data.Length == 0) { return; }

            Write(data, 0, data.Length, copy);
        }

        public void Write(byte[] data, int index, int length)
        {
            if (data == null) { throw new ArgumentNullException("Data cannot be null."); }
            if (data.Length == 0) { return; }

            Write(data, index, length, true);
        }

        /* Non-blocking write */
        public void Write(byte[] data, int index, int length, bool copy)
        {
            if (IsClosed) { throw new StreamClosedException("Cannot write to closed stream."); }

            if (data == null) { throw new ArgumentNullException("Data cannot be null."); }
            // For example, index 2 and length 5 on a 6-byte array give 7 > 6 and throw.
            if ((index + length) > data.Length) { throw new IndexOutOfRangeException("Write range exceeded buffer length."); }

            BufferWrapper bw = null;

            if (copy)
            {
                byte[] tmp = new byte[length];
                Array.Copy(data, index, tmp, 0, length);
                bw = new BufferWrapper(tmp);
            }
            else
            {
                bw = new BufferWrapper(data, index, length);
            }

            // Uses the same lock as CopyAndClearBuffers, so each entry lands either in the batch
            // being taken or in the next one.
            lock (buffers)
            {
                buffers.Add(bw);
            }
        }

        /* Blocking write of all buffers */
        public void Flush()
        {
            // Taking a snapshot first lets writers keep queuing while this batch goes to the
            // stream; their entries wait for the next flush.
            BufferWrapper[] tmp = CopyAndClearBuffers();
            if (stream != null && tmp != null)
            {
                lock (stream)
                {
                    // An empty batch skips stream.Flush entirely.
                    if (tmp.Length > 0)
                    {
                        foreach (BufferWrapper b in tmp)
                        {
                            stream.Write(b.data, b.offset, b.length);
                        }
                        stream.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// Returns entries in the order they were added, or null when there is no list.
        /// </summary>
        private BufferWrapper[] CopyAndClearBuffers()
        {
            if (buffers != null)
            {
                lock (buffers)
                {
                    BufferWrapper[] tmp = buffers.ToArray();
                    buffers.Clear();
                    return tmp;
                }
            }
            else
            {
                return null;
            }
        }

        public void Close()
        {
            GC.SuppressFinalize(this);
            // Set before the final flush so new Write calls throw instead of queuing data that
            // would never be written.
            IsClosed = true;

            if (timer != null)
            {
                // Waits for a timer flush already running, so its buffers are written before
                // the stream closes.
                using (var flushed = new ManualResetEvent(false))
                {
                    // Timer.Dispose(WaitHandle) returns false when the timer is already disposed
                    // and nothing would signal, so the wait happens only on true.
                    if (timer.Dispose(flushed)) { flushed.WaitOne(); }
                }
            }

            // Writes whatever was queued before closing.
            Flush();

            if (stream != null)
            {
                // Takes the stream lock so the close cannot land in the middle of a flush's
                // writes.
                lock (stream)
                {
                    stream.Close();
                }
            }
        }

        public void Dispose()
        {
            Close();
        }

        ~AsyncFileStream()
        {
            // The inner stream may already be finalized; an exception here would end the process.
            try
            {
                Dispose();
            }
            catch (Exception ex)
            {
                FileLog.Error("AsyncFileStream finalizer: " + ex);
            }
        }

        /// <summary>
        /// A pending write: an array plus the offset and length to write from it.
        /// </summary>
        private class BufferWrapper
        {
            public byte[] data;
            public int offset;
            public int length;

            public BufferWrapper(byte[] data)
                : this(data, 0, data.Length)
            { }

            public BufferWrapper(byte[] data, int offset, int length)
            {
                this.data = data;
                this.offset = offset;
                this.length = length;
            }
        }
    }

    /// <summary>
    /// Thrown by Write once Close has been called.
    /// </summary>
    public class StreamClosedException: Exception
    {
        public StreamClosedException(string msg): base(msg)
        {}
    }
}
