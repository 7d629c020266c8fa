using NorvaDex.Utils;
using Xunit;

// TimeUtil formats milliseconds and seconds as its comments say; then one test per branch.
public class TimeUtilTests
{
    [Fact]
    public void FormatsMillisecondsAndSeconds()
    {
        // Two digits by default; hundredths below 10 are padded.
        Assert.Equal("01:23:05", TimeUtil.FormatMilliSecondsToString(83050));
        // Under an hour: mm:ss, though hours are asked for (the default).
        Assert.Equal("02:05", TimeUtil.FormatSecondToString(125));
    }

    [Fact]
    public void OneDigitKeepsTenths()
    {
        Assert.Equal("01:23:4", TimeUtil.FormatMilliSecondsToString(83450, 1));
    }

    [Fact]
    public void OtherDigitCountsGiveThreeDigitsPaddedToWidthThree()
    {
        Assert.Equal("00:00:007", TimeUtil.FormatMilliSecondsToString(7, 3));
        Assert.Equal("01:23:045", TimeUtil.FormatMilliSecondsToString(83045, 0));
        Assert.Equal("01:23:450", TimeUtil.FormatMilliSecondsToString(83450, 5));
    }

    [Fact]
    public void AnHourOrMoreShowsTheUnpaddedHourWhenAskedFor()
    {
        Assert.Equal("1:02:05", TimeUtil.FormatSecondToString(3725, true));
        Assert.Equal("1:02:05:00", TimeUtil.FormatMilliSecondsToString(3725000, 2, true));
    }

    [Fact]
    public void AnHourOrMoreWithoutHoursRunsTheMinutesOn()
    {
        Assert.Equal("62:05", TimeUtil.FormatSecondToString(3725, false));
    }
}
