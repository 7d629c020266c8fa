using Xunit;

public class StartTests
{
    [Fact]
    public void MenuShowsItsButtonsAndEscapeQuits()
    {
        string screen = Run.Player(Run.NewPrefs(), "look;key Escape;look");
        foreach (string button in new[] { "play", "help", "more", "rank", "title", "freeCoin", "achievement" })
        {
            Assert.Contains("  button " + button + "\n", screen);
        }
        // The second look never runs: the game has quit, and through Application.Quit, as the player's loop in
        // this process shows.
        Assert.Equal(2, screen.Split("dialog MainDlg").Length);
        InProcess.Boot();
        Player.Run("key Escape");
        Assert.True(UnityEngine.PlayerLoop.QuitRequested);
    }
}
