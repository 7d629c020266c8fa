/*
 * Walks through the senders the other tests leave out and reads each resulting screen from the
 * dialog and label lines the player prints. Dialogs lists the open dialogs in the order they were
 * printed. Label requires exactly one matching line.
 */
using System.Linq;
using Xunit;

// Each notification sender reaches the mediator case that acts on it, seen as the user sees it
// (the senders that the other tests leave out).
public class RoutingTests
{
    [Fact]
    public void RateButtonsAndBoatsBackReachUIMediator()
    {
        // Each later step begins with "click Later" to dismiss the RateDlg that the step before it
        // left open.
        string[] s = Steps.Run(Run.NewPrefs(),
            "click help;click rate;look",                                   // HelpDlg: RATE_CLICKED
            "click Later;click backBtn;click achievement;click rate;look",   // AchievementDlg: RATE_CLICKED
            "click Later;click backBtn;click play;click Rate;look",          // SelectCar: RATE_CLICKED
            "click Later;click Back;look");                                 // SelectCar: MAINDLG_SHOW
        Assert.Equal(new[] { "HelpDlg", "RateDlg" }, Dialogs(s[0]));
        Assert.Equal(new[] { "AchievementDlg", "RateDlg" }, Dialogs(s[1]));
        Assert.Equal(new[] { "SelectCar", "RateDlg" }, Dialogs(s[2]));
        Assert.Equal(new[] { "MainDlg" }, Dialogs(s[3]));
    }

    [Fact]
    public void PauseRestartReachesGameMediator()
    {
        string[] s = Steps.Run(Run.NewPrefs(),
            "click play;frames 30;click Play;frames 130;tap;click Later;frames 80;look",
            "click GameUI/PauseLabel;click Restart;look",   // PauseDlg: RESTART_GAME, then TOUCH_TO_GO_IN
            "frames 130;tap;frames 40;look");
        // After 80 frames the race clock has moved. After Restart it reads 00:00:00 again, and it
        // starts moving only after the tap.
        Assert.NotEqual("00:00:00", Label(s[0], "GameUI/Nums/Time"));
        Assert.Equal(new[] { "TouchToGo" }, Dialogs(s[1]));
        Assert.Equal("00:00:00", Label(s[1], "GameUI/Nums/Time"));
        Assert.Contains("button GameUI/PauseLabel\n", s[1]);
        Assert.Empty(Dialogs(s[2]));
        Assert.NotEqual("00:00:00", Label(s[2], "GameUI/Nums/Time"));
    }

    static string[] Dialogs(string screen) =>
        screen.Split('\n').Where(l => l.StartsWith("dialog ")).Select(l => l.Substring(7)).ToArray();

    /// <summary>
    /// Single throws if the label is missing or appears twice. The offset skips "label " (6) and ":
    /// " (2) around the path.
    /// </summary>
    static string Label(string screen, string path) =>
        screen.Split('\n').Single(l => l.StartsWith("label " + path + ": ")).Substring(path.Length + 8);
}
