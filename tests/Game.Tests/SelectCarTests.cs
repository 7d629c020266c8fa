using Xunit;

// SelectCar: browsing wraps around the five boats.
public class SelectCarTests
{
    const string Slide = ";frames 30;look";

    [Fact]
    public void LeftFromBoat1ShowsBoat5AndRightFromBoat5ShowsBoat1()
    {
        string[] s = Steps.Run(Run.NewPrefs(), "click play;look", "click Left" + Slide + ";where Boat5;where Boat1",
            "click Right" + Slide + ";where Boat1;where Boat5",
            "click Right;frames 2;click Back;click play;frames 40;click Right" + Slide);
        AssertBoat1(s[0]);
        // Boat 5: its price, five lives, locked, on show.
        Assert.Contains("  label UnlockCoin/CoinNum: 500000\n", s[1]);
        Assert.Contains("  image Life/Icon5\n", s[1]);
        Assert.Contains("  image Lock\n", s[1]);
        Assert.Matches(@"Boat5 at .*, live\n", s[1]);
        Assert.Matches(@"Boat1 at .*, not live\n", s[1]);
        AssertBoat1(s[2]);
        Assert.Matches(@"Boat1 at .*, live\n", s[2]);
        Assert.Matches(@"Boat5 at .*, not live\n", s[2]);
        // The slide to boat 2 cut short by Back and the snap when the screen opens again: Right still goes on to boat 3.
        Assert.Contains("  label UnlockCoin/CoinNum: 50000\n", s[3]);
    }

    // Boat 1: free, one life.
    static void AssertBoat1(string screen)
    {
        Assert.Contains("  image Life/Icon1\n", screen);
        Assert.DoesNotContain("Life/Icon2", screen);
        Assert.DoesNotContain("UnlockCoin", screen);
        Assert.DoesNotContain("image Lock", screen);
    }
}
