/*
 * Holds mutable state for one attachment: an int-keyed map of byte arrays, a flag, a byte total,
 * an int starting at -1, a stopwatch and a writer.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Shared
{
    public class AttachmentData
    {
        public Dictionary<int, byte[]> pushedBytes = new Dictionary<int, byte[]>();
        public bool enabled = false;
        public long totalBytes = 0;
        public int lastDataPacket = -1;
        public Stopwatch lastSeenData = new Stopwatch();
        public IAttachmentWriter AttachmentWriter;
    }
}
