using DSPUtility.Filters;
using Xunit;

public class AudioFilterTests
{
    [Fact]
    public void SixteenBitSamplesAreClampedAndOtherDepthsPassUnchanged()
    {
        var filters = new AudioFilterCollection();
        filters.Add(new DCOffsetRemoveFilter(16000));
        byte[] lowThenHigh = { 0x00, 0x80, 0xFF, 0x7F };

        // The step from -32768 to 32767 overshoots the 16-bit range and is clamped.
        Assert.Equal(new byte[] { 0x00, 0x80, 0xFF, 0x7F }, filters.ApplyFilters(lowThenHigh, 16));
        Assert.Same(lowThenHigh, filters.ApplyFilters(lowThenHigh, 8));
    }
}
