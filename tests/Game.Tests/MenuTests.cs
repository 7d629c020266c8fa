/*
 * Drives the game's player with semicolon-separated commands and checks the menu screens it
 * prints. Screens.Looks cuts that output at each look, and Label or Num read one label's text from
 * a piece. Within a test, Run.NewPrefs gives one prefs file that every later Looks call reuses, so
 * gold, unlocks and the sound setting carry from one run to the next. Because of that, the order
 * of the runs in a test matters.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The menu scene's screens, as the player shows them.
public class MenuTests
{
    [Fact]
    public void HelpOpensFromTheMenuAndGoesBack()
    {
        // Two looks give three pieces: s[0] is the help dialog, s[1] is back on the main menu, and
        // s[2] is what remains.
        string[] s = Screens.Looks(Run.NewPrefs(), "click help;look;click backBtn;look");
        Assert.Contains("dialog HelpDlg\n  button backBtn\n", s[0]);
        Assert.DoesNotContain("dialog MainDlg", s[0]);
        Assert.Contains("dialog MainDlg", s[1]);
        Assert.DoesNotContain("dialog HelpDlg", s[1]);
    }

    [Fact]
    public void BoatsBrowseBuyPlayLockedAndSoundAreKept()
    {
        string prefs = Run.NewPrefs();
        // s[0] shows the second boat, s[1] comes after Buy, s[2] after OK, s[3] after Play on the
        // still-locked boat, and s[4] after OK and Sound.
        string[] s = Screens.Looks(prefs, "click play;frames 30;click Right;frames 30;look;click Buy;look;click OK;look;"
            + "click Play;look;click OK;click Sound;look");
        Assert.Equal("20000", Screens.Label(s[0], "UnlockCoin/CoinNum"));
        Assert.Contains("image Life/Icon2\n", s[0]);
        Assert.Contains("image Lock\n", s[0]);
        Assert.DoesNotContain("Icon3", s[0]);
        // A fresh prefs file has no gold, yet the Buy dialog still shows the 20000 cost.
        Assert.Equal("20000", Screens.Label(s[1], "Cost"));
        Assert.DoesNotContain("NotEnoughGoldDlg", s[2]);
        Assert.Contains("dialog CarNotBuyDlg", s[3]);
        Assert.DoesNotContain("dialog Loading", s[3]);
        Assert.DoesNotContain("CarNotBuyDlg", s[4]);
        Assert.Contains("button Sound (frame 1)", s[4]);

        // Rich now; the menu opens on the boat last looked at, still locked.
        File.AppendAllText(prefs, "i\tgold\t30000\n");
        // The gold line appended above is read on this start. Buying costs 20000 of the 30000,
        // which leaves the 10000 checked in s[1].
        s = Screens.Looks(prefs, "frames 40;click play;frames 30;look;click Buy;look;click Right;frames 30;look");
        Assert.Equal("20000", Screens.Label(s[0], "UnlockCoin/CoinNum"));
        Assert.Equal("30000", Screens.Label(s[0], "TotalCoin/CoinNum"));
        Assert.Equal("10000", Screens.Label(s[1], "TotalCoin/CoinNum"));
        Assert.DoesNotContain("Lock", s[1]);
        Assert.DoesNotContain("NotEnoughGoldDlg", s[1]);
        // Each boat has its own lock bit: boat 3 is still locked.
        Assert.Equal("50000", Screens.Label(s[2], "UnlockCoin/CoinNum"));
        Assert.Contains("image Lock\n", s[2]);

        // This third run has no new prefs lines, so the 10000 gold, the unlocked boat and the
        // sound button's frame all come from the earlier runs.
        s = Screens.Looks(prefs, "click play;frames 30;look");
        Assert.Equal("10000", Screens.Label(s[0], "TotalCoin/CoinNum"));
        Assert.Contains("image Life/Icon2\n", s[0]);
        Assert.DoesNotContain("Lock", s[0]);
        Assert.Contains("button Sound (frame 1)", s[0]);
    }

    [Fact]
    public void AchievementReachedInARacePaysOnce()
    {
        string prefs = Run.NewPrefs();
        // With playTimes preset to 9, the next race start is the tenth.
        File.WriteAllText(prefs, "i\tplayTimes\t9\n");
        // The tenth race start reaches the goal of "Start 10 races".
        string[] s = Screens.Looks(prefs, Screens.Race + "click Later;tilt 1;frames 40;tilt 0;click Home;frames 10;"
            + "click play;look;click Back;click achievement;look;click receiveBtn;look;click receiveBtn;click backBtn;look;click play;look");
        // The achievement list has five named items. The single receive button is Item4's, because
        // only that goal is reached.
        Assert.Equal(5, Regex.Matches(s[1], @"label Item\d/name: ").Count);
        Assert.Equal("Regular", Screens.Label(s[1], "Item4/name"));
        Assert.Contains("image Item4/new", s[1]);
        Assert.Equal("300", Screens.Label(s[1], "Item4/receiveBtn/Label"));
        Assert.Single(Regex.Matches(s[1], "button Item./receiveBtn\n"));
        Assert.DoesNotContain("Item4/new", s[2]);
        Assert.DoesNotContain("Item4/receiveBtn/Label", s[2]);
        Assert.Contains("dialog MainDlg", s[3]);
        Assert.DoesNotContain("AchievementDlg", s[3]);
        // receiveBtn is clicked twice, yet the gold rises by 300 only once.
        Assert.Equal(Screens.Num(s[0], "TotalCoin/CoinNum") + 300, Screens.Num(s[4], "TotalCoin/CoinNum"));
    }

    [Fact]
    public void FreeGoldAddsGoldAndShowsThePopup()
    {
        // On fresh prefs the gold starts at 0. The native command delivers the listener callback
        // with 100, and that sum is checked in s[1] and s[2].
        string[] s = Screens.Looks(Run.NewPrefs(), "click play;frames 100;look;native TaltetixListener onGetFreeGoldSuccess 100;look;click Yes;look");
        Assert.Equal("0", Screens.Label(s[0], "TotalCoin/CoinNum"));
        Assert.Equal("100", Screens.Label(s[1], "TotalCoin/CoinNum"));
        Assert.Contains("dialog FreeGoldDlg", s[1]);
        Assert.Equal("100", Screens.Label(s[1], "Gold"));
        Assert.DoesNotContain("FreeGoldDlg", s[2]);
        Assert.Equal("100", Screens.Label(s[2], "TotalCoin/CoinNum"));
    }

    [Fact]
    public void RateOpensTheStoreAndIsRemembered()
    {
        string prefs = Run.NewPrefs();
        string[] s = Screens.Looks(prefs, Screens.Race + "look;click Rate;look");
        Assert.Contains("dialog RateDlg", s[0]);
        // Clicking Rate prints an OpenURL line with Global.RATE_URL.
        Assert.Contains("OpenURL " + Global.RATE_URL, s[1]);
        Assert.DoesNotContain("RateDlg", s[1]);

        // After a restart, three race starts (the third would offer it again) and no rate popup.
        string again = "tilt 1;frames 40;tilt 0;click Restart;frames 130;tap;look;";
        // Three looks give four pieces. The first three are race screens, and the last is whatever
        // the player printed after them.
        s = Screens.Looks(prefs, Screens.Race + "look;" + again + again);
        Assert.Equal(4, s.Length);
        Assert.All(s.Take(3), screen => Assert.Contains("label GameUI/Nums/Time", screen));
        Assert.All(s, screen => Assert.DoesNotContain("RateDlg", screen));
        Assert.All(s, screen => Assert.DoesNotContain("dialog TouchToGo", screen));

        // Until rated, it comes at every third race start: the first and the fourth.
        s = Screens.Looks(Run.NewPrefs(), Screens.Race + "look;click Later;" + again + again + again);
        // The new prefs were never rated, so Later only dismisses the dialog. It comes back at
        // race starts 1 and 4.
        Assert.Equal(new[] { true, false, false, true }, s.Take(4).Select(screen => screen.Contains("dialog RateDlg")));
    }
}

// What the player showed, cut at each `look`, and the labels read off it.
static class Screens
{
    // From the menu into a race, the tap given.
    public const string Race = "click play;frames 30;click Play;frames 130;tap;";

    // s[i] holds what the player printed up to and including the i-th look; the last holds the rest.
    public static string[] Looks(string prefs, string commands, string rankUrl = null)
    {
        // Each look becomes "look;where ~look". There is no object named ~look, so the player
        // prints "no object ~look" right after each look's output, and Split cuts there. n looks
        // give n + 1 pieces.
        return Run.Player(prefs, commands.Replace("look", "look;where ~look"), rankUrl).Split("no object ~look\n");
    }

    public static string Label(string screen, string path)
    {
        // Regex.Escape keeps the '/' and '.' in paths literal. Only the first match counts, and
        // group 1 is the rest of that line.
        Match m = Regex.Match(screen, "label " + Regex.Escape(path) + ": (.*)\n");
        // If the label is missing, the test fails and prints the whole screen.
        Assert.True(m.Success, "no label " + path + " in:\n" + screen);
        return m.Groups[1].Value;
    }

    public static int Num(string screen, string path)
    {
        // int.Parse throws when the label's text is not a plain integer.
        return int.Parse(Label(screen, path));
    }
}
