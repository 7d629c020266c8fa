using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using NorvaDex.Patterns;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 4, 5, 6 and 7 (DESIGN 8): the race scene and what it leaves behind. Placements are random, so the
// commands only rely on the river's shape: lanes at x = -4, 0, 4 (coins and boats lie in them), banks at +-5.5.
public class RaceTests
{
    // Tilts the boat from the middle lane to x = 2, between two lanes: nothing there to hit for the first 20 s.
    const string Between = "tilt -0.5;frames 5;tilt 0;";

    // One race from the menu and back: weave across all three lanes for 15 s (more coins than boats run
    // into), then into the bank if still afloat, look at the results, home.
    static readonly string Weave = Screens.Race + "click Later;tilt -1;frames 8;"
        + string.Concat(Enumerable.Repeat("tilt 1;frames 17;tilt -1;frames 17;", 17)) + "tilt 1;frames 40;look;tilt 0;click Home;frames 10;";

    // Enough races that at least one picks up a coin: a race misses all coins about one time in three.
    static string Races(int n) => string.Concat(Enumerable.Repeat(Weave, n));

    static string Gauges(string screen) => string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("label GameUI/")));

    [Fact]
    public void RaceStartsOnTouchSteersSpeedsBrakesAndCrashes()
    {
        string[] s = Screens.Looks(Run.NewPrefs(), "click play;frames 30;click Play;look;frames 130;look;tap;click Later;frames 20;where MyMoto;look;"
            + Between + "frames 40;where MyMoto;hold on;frames 60;where MyMoto;look;hold off;click GameUI/BtnBrake;look;frames 210;look;"
            + "tilt 1;frames 40;look;tilt 0;click Home;frames 10;");
        Assert.Contains("dialog Loading", s[0]);
        Assert.Contains("dialog TouchToGo\n  label Hint: Touch to go\n", s[1]);
        Assert.DoesNotContain("TouchToGo", s[2]);
        Assert.Contains("image GameUI/Life/Life1", s[2]);
        string[] x = Regex.Matches(string.Concat(s), @"MyMoto at \((-?[\d.]+),").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal("0.0", x[0]);
        Assert.InRange(float.Parse(x[1], CultureInfo.InvariantCulture), 1.5f, 2.5f);
        Assert.True(Screens.Num(s[3], "GameUI/SpeedMeter/SpeedNum") > Screens.Num(s[2], "GameUI/SpeedMeter/SpeedNum"));
        // Distance grows by the boat's travel, each frame's (where runs a frame before the look after it).
        float[] z = Regex.Matches(string.Concat(s), @"MyMoto at \(.*, (-?[\d.]+)\)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
        Assert.InRange(Screens.Num(s[3], "GameUI/Nums/Distance") - Screens.Num(s[2], "GameUI/Nums/Distance"), z[2] - z[0] - 5, z[2] - z[0] + 5);
        Assert.DoesNotContain("BtnBrake", s[4]);
        Assert.Contains("button GameUI/BtnBrake", s[5]);
        Assert.Contains("dialog DlgOver", s[6]);
        Assert.DoesNotContain("Life1", s[6]);
    }

    // Game.DetectCollisionWithItems / GetCoin: the boat that touches a coin (no magnet) takes it off the river,
    // and the floating Score/Number shows the coin value (CoinCap, no combo bonus yet), which
    // GameUI.PlayAddCoinAnimation adds to the gold when its tweens end (0.4 s + 0.2 s delay + 0.4 s), and no more.
    [Fact]
    public void TouchingACoinRaisesGoldByTheCoinValueShown()
    {
        InProcess.Boot();
        foreach (string c in Screens.Race.Split(';', System.StringSplitOptions.RemoveEmptyEntries)) Player.Run(c);
        Player.Run("click Later");
        Player.Run("frames 5");
        Assert.Equal(Game.ST_RUN, Game.Instance.state);
        Assert.False(Global.isShowMagnet);
        // Nothing else on the water, as Game.Reset leaves it: new boats and items come 400+ ahead.
        Car.ClearActiveCars();
        GameScene.Instance.ClearRoadItem();
        Transform boat = Player.Find("MyMoto").transform;
        Item coin = Item.CreateInstance(Global.ITEM_COIN, new Vector3(boat.position.x, -1.5f, boat.position.z + 15));
        GameScene.Instance.list_items.Add(coin);
        GameObject coinObject = coin.transform.gameObject;
        float coinZ = coinObject.transform.position.z;
        int gold = LocalDB.gold;
        Assert.False(coin.HitTest(boat.GetComponent<Collider>().bounds));   // ahead, not yet touched

        int frames = 0;
        while (coinObject.active && frames++ < 40)
        {
            Assert.Equal(gold, LocalDB.gold);
            Player.Run("frames 1");
        }
        Assert.False(coinObject.active, "the boat never picked up the coin");
        Assert.Equal(gold, LocalDB.gold);
        Assert.InRange(boat.position.z, coinZ - 10, coinZ);   // picked up by touch, not from afar
        Assert.DoesNotContain(coin, GameScene.Instance.list_items);
        int value = Game.Instance.CoinCap;
        Assert.Equal(Global.CAR_COIN_RANK[0] * Global.CAR_COIN_CAP_PER_RANK + Global.CAR_BASE_COIN_CAP, value);
        Assert.Equal(value.ToString(), Screens.Label(Player.Look(), "Score/Number"));

        Player.Run("frames 44");   // the coin animation ends: the value shown is added once
        Assert.Equal(gold + value, LocalDB.gold);
        Assert.DoesNotContain("Score/Number", Player.Look());

        // The police boat's crash sound (PLAY_SOUND, clip 0 of the sound channel) plays once.
        Facade.Instance.SendNotification(NotificationHelper.PLAY_SOUND, "car-collision");
        AudioSource crash = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip != null && a.clip.name == Global.GAME_SOUND_NAME[0]);
        Assert.True(crash.isPlaying);
        Assert.False(crash.loop);
    }

    [Fact]
    public void PauseStopsTheRaceResumesAndGoesHome()
    {
        string[] s = Screens.Looks(Run.NewPrefs(), Screens.Race + "click Later;" + Between + "frames 40;key Escape;look;where MyMoto;frames 80;look;"
            + "where MyMoto;click Resume;frames 40;look;click GameUI/PauseLabel;look;click Home;frames 10;look");
        Assert.Contains("dialog DlgPause\n  button Resume\n  button Restart\n  button Home\n", s[0]);
        Assert.DoesNotContain("PauseLabel", s[0]);
        Assert.Equal(Gauges(s[0]), Gauges(s[1]));
        string[] at = Regex.Matches(string.Concat(s), "MyMoto at .*").Select(m => m.Value).ToArray();
        Assert.Equal(at[0], at[1]);
        Assert.DoesNotContain("DlgPause", s[2]);
        Assert.Contains("button GameUI/PauseLabel", s[2]);
        Assert.NotEqual(Screens.Label(s[1], "GameUI/Nums/Time"), Screens.Label(s[2], "GameUI/Nums/Time"));
        Assert.Contains("dialog DlgPause", s[3]);
        Assert.Contains("dialog MainDlg", s[4]);
        Assert.DoesNotContain("GameUI", s[4]);
    }

    [Fact]
    public void GameOverShowsResultsUploadsAndKeepsTheGold()
    {
        using (RankServer rank = new RankServer())
        {
            string prefs = Run.NewPrefs();
            string[] s = Screens.Looks(prefs, Races(15) + "look;click rank;frames 5;look;click backBtn;click play;look", rank.Url);
            Assert.All(s.Take(15), r => Assert.Matches(@"dialog DlgOver\n  label Score: \d+\n  label Distance: \d+\n  label Time: \d\d:\d\d:\d\d\n", r));
            Assert.Contains("dialog MainDlg", s[15]);
            Assert.Equal(s.Take(15).Max(r => Screens.Num(r, "Score")).ToString(), Screens.Label(s[16], "Row0/Score"));
            int gold = Screens.Num(s[17], "TotalCoin/CoinNum");
            Assert.True(gold > 0);
            Assert.Equal(gold, Screens.Num(Screens.Looks(prefs, "click play;look")[0], "TotalCoin/CoinNum"));
        }
    }

    [Fact]
    public void RankListsTheUploadedScoresBestFirstWithTheName()
    {
        using (RankServer rank = new RankServer())
        {
            // A long race, then a short one: both are listed, the long one first.
            string prefs = Run.NewPrefs();
            string[] s = Screens.Looks(prefs, Screens.Race + "click Later;" + Between + "frames 200;tilt 1;frames 40;look;tilt 0;click Home;frames 10;"
                + Screens.Race + "tilt -1;frames 40;look;tilt 0;click Home;frames 10;", rank.Url);
            // A new start: the rank screen is the first thing opened.
            s = s.Take(2).Concat(Screens.Looks(prefs, "click rank;frames 5;look;click backBtn;look", rank.Url)).ToArray();
            int first = Screens.Num(s[0], "Score"), second = Screens.Num(s[1], "Score");
            Assert.True(first > second);
            Assert.Equal("1", Screens.Label(s[2], "Row0/Rank"));
            Assert.Equal("player", Screens.Label(s[2], "Row0/Name"));
            Assert.Equal(first.ToString(), Screens.Label(s[2], "Row0/Score"));
            Assert.Equal("2", Screens.Label(s[2], "Row1/Rank"));
            Assert.Equal("player", Screens.Label(s[2], "Row1/Name"));
            Assert.Equal(second.ToString(), Screens.Label(s[2], "Row1/Score"));
            Assert.DoesNotContain("Row2", s[2]);
            Assert.Contains("dialog MainDlg", s[3]);
            Assert.DoesNotContain("RankDlg", s[3]);
        }
    }
}
