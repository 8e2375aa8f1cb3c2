/*
 * Checks that AsyncFileStream's Write overloads reach the file in call order by the time Close
 * returns. It also checks that a write after Close throws StreamClosedException, and that a range
 * past the array end throws IndexOutOfRangeException.
 */
using System;
using System.IO;

using Shared;
using Xunit;

public class AsyncFileStreamTests
{
    [Fact]
    public void WritesLandInOrderByClose()
    {
        string path = Path.GetTempFileName();
        var stream = new AsyncFileStream(path);
        stream.Write(new byte[] { 1, 2 });
        // Offset 1 and count 2 write only the bytes 3 and 4, skipping the 9s.
        stream.Write(new byte[] { 9, 3, 4, 9 }, 1, 2);
        stream.Write(new byte[] { 5 }, false);
        stream.Close();

        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, File.ReadAllBytes(path));
        Assert.Throws<StreamClosedException>(() => stream.Write(new byte[] { 6 }));
    }

    [Fact]
    public void RangePastTheArrayEndThrows()
    {
        using (var stream = new AsyncFileStream(new MemoryStream()))
        {
            // Offset 2 plus count 3 reaches byte 5 of a 4-byte array.
            Assert.Throws<IndexOutOfRangeException>(() => stream.Write(new byte[4], 2, 3));
        }
    }
}
