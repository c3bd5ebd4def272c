/*
 * Checks WPFCHelper's string conversions: ampersand accelerators into WPF underscore access keys,
 * and numeric control IDs to and from their IDC_ names.
 */
using WPFC;
using Xunit;

// WPFCHelper's string helpers, which run without WPF.
public class WPFCHelperTests
{
    [Fact]
    public void AcceleratorAmpersandsBecomeWPFAccessKeys()
    {
        // One ampersand becomes an underscore, a doubled one stays a literal ampersand, and a
        // trailing one is dropped.
        Assert.Equal("_File", WPFCHelper.ConvertAcceleratorKey("&File"));
        Assert.Equal("A&B", WPFCHelper.ConvertAcceleratorKey("A&&B"));
        Assert.Equal("End", WPFCHelper.ConvertAcceleratorKey("End&"));
    }

    [Fact]
    public void ControlIDsConvertToAndFromTheirNames()
    {
        Assert.Equal("IDC_1042", WPFCHelper.ControlIntToString(1042));
        Assert.Equal(1042, WPFCHelper.ControlStringToInt("IDC_1042"));
        // A name without the IDC_ prefix converts to 0.
        Assert.Equal(0, WPFCHelper.ControlStringToInt("1042"));
    }
}
