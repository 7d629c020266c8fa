using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using NorvaDex.Patterns;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The race scene and what it leaves behind. Placements are random, so the
// commands only rely on the river's shape: lanes at x = -4, 0, 4 (coins and boats lie in them), banks at +-5.5.
public class RaceTests
{
    // Tilts the boat from the middle lane to x = 2, between two lanes: nothing there to hit for the first 20 s.
    const string Between = "tilt -0.5;frames 5;tilt 0;";

    // One race from the menu and back: weave across all three lanes for 15 s (more coins than boats run
    // into), then into the bank if still afloat, look at the results once the last coin's gold is in, home.
    static readonly string Weave = Screens.Race + "click Later;tilt -1;frames 8;"
        + string.Concat(Enumerable.Repeat("tilt 1;frames 17;tilt -1;frames 17;", 17)) + "tilt 1;frames 80;look;tilt 0;click Home;frames 10;";

    // Enough races that at least one picks up a coin: a race misses all coins about one time in three.
    static string Races(int n) => string.Concat(Enumerable.Repeat(Weave, n));

    static string Gauges(string screen) => string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("label GameUI/")));

    [Fact]
    public void RaceStartsOnTouchSteersSpeedsBrakesAndCrashes()
    {
        string[] s = Screens.Looks(Run.NewPrefs(), "click play;frames 30;click Play;look;frames 130;look;tap;click Later;frames 20;where MyMoto;look;"
            + Between + "frames 40;where MyMoto;click GameUI/BtnBrake;look;frames 20;look;hold on;frames 60;where MyMoto;look;frames 220;look;frames 20;look;"
            // A pause lets the police boat's 10 s go by with the boat at rest.
            + "hold off;key Escape;frames 160;click Resume;frames 10;look;tilt 1;frames 40;look;tilt 0;click Home;frames 10;");
        Assert.Contains("dialog Loading", s[0]);
        Assert.Contains("dialog TouchToGo\n  label Hint: Touch to go\n", s[1]);
        Assert.DoesNotContain("TouchToGo", s[2]);
        Assert.Contains("image GameUI/Life/Life1", s[2]);
        string[] x = Regex.Matches(string.Concat(s), @"MyMoto at \((-?[\d.]+),").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal("0.0", x[0]);
        Assert.InRange(float.Parse(x[1], CultureInfo.InvariantCulture), 1.5f, 2.5f);
        // The brake takes the speed well below the start speed, where letting go never takes it; its button is back after 5 s.
        Assert.DoesNotContain("BtnBrake", s[3]);
        Assert.True(Screens.Num(s[4], "GameUI/SpeedMeter/SpeedNum") < Global.START_CAR_SPEED.z - 10);
        Assert.Contains("button GameUI/BtnBrake", s[8]);
        Assert.True(Screens.Num(s[6], "GameUI/SpeedMeter/SpeedNum") > Screens.Num(s[2], "GameUI/SpeedMeter/SpeedNum"));
        // Distance grows by the boat's travel, each frame's (where runs a frame before the look after it).
        float[] z = Regex.Matches(string.Concat(s), @"MyMoto at \(.*, (-?[\d.]+)\)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
        Assert.InRange(Screens.Num(s[5], "GameUI/Nums/Distance") - Screens.Num(s[2], "GameUI/Nums/Distance"), z[2] - z[0] - 5, z[2] - z[0] + 5);
        // Held on: the multiplier label rises past 1x, and while it stays the score grows by it times the distance.
        int times = int.Parse(Screens.Label(s[7], "GameUI/Nums/ScoreTimes").TrimEnd('x'));
        Assert.True(times >= 2);
        Assert.Equal(Screens.Label(s[6], "GameUI/Nums/ScoreTimes"), Screens.Label(s[7], "GameUI/Nums/ScoreTimes"));
        int distance = Screens.Num(s[7], "GameUI/Nums/Distance") - Screens.Num(s[6], "GameUI/Nums/Distance");
        Assert.InRange(Screens.Num(s[7], "GameUI/Nums/Score") - Screens.Num(s[6], "GameUI/Nums/Score"), times * distance - times - 1, times * distance + times + 1);
        // Other boats, and from the race's 10th second on the police boat, on the water.
        Assert.Contains(s.Skip(2).Take(7), r => r.Contains("button NPCBoat"));
        Assert.Contains("button PoliceCar", s[8]);
        Assert.Contains("dialog DlgOver", s[9]);
        Assert.DoesNotContain("Life1", s[9]);
    }

    // Game.DetectCollisionWithItems: items placed in the river as its generator places them (Item.CreateInstance),
    // on a bought boat with two lives. A coin that the boat touches (no magnet) leaves the river, and the floating
    // Score/Number shows its value (CoinCap, no combo bonus yet), which GameUI.PlayAddCoinAnimation adds to the
    // gold when its tweens end (0.4 s + 0.2 s delay + 0.4 s), and no more. Then a crash, and the other items.
    [Fact]
    public void ItemsTakeEffectWhenTheBoatTouchesThem()
    {
        InProcess.Boot();
        byte unlocked = LocalDB.unlockCar;
        LocalDB.unlockCar |= 2;
        LocalDB.selectCar = 1;
        try
        {
            Items();
        }
        finally
        {
            LocalDB.unlockCar = unlocked;
            LocalDB.selectCar = 0;
            Car.ClearActiveCars();
        }
    }

    static void Items()
    {
        foreach (string c in Screens.Race.Split(';', System.StringSplitOptions.RemoveEmptyEntries)) Player.Run(c);
        Player.Run("click Later");
        Player.Run("frames 5");
        Assert.Equal(Game.ST_RUN, Game.Instance.state);
        Assert.False(Global.isShowMagnet);
        // Nothing else on the water, as Game.Reset leaves it: new boats and items come 400+ ahead.
        Car.ClearActiveCars();
        Transform boat = Player.Find("MyMoto").transform;
        Item coin = Place(Global.ITEM_COIN, boat, 0);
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
        Assert.Equal(Global.CAR_COIN_RANK[1] * Global.CAR_COIN_CAP_PER_RANK + Global.CAR_BASE_COIN_CAP, value);
        Assert.Equal(value.ToString(), Screens.Label(Player.Look(), "Score/Number"));

        Player.Run("frames 44");   // the coin animation ends: the value shown is added once
        Assert.Equal(gold + value, LocalDB.gold);
        Assert.DoesNotContain("Score/Number", Player.Look());

        // The police boat's crash sound (PLAY_SOUND, clip 0 of the sound channel) plays once.
        Facade.Instance.SendNotification(NotificationHelper.PLAY_SOUND, "car-collision");
        AudioSource crash = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip != null && a.clip.name == Global.GAME_SOUND_NAME[0]);
        Assert.True(crash.isPlaying);
        Assert.False(crash.loop);
        // Any other sound plays by its name.
        Facade.Instance.SendNotification(NotificationHelper.PLAY_SOUND, Global.AU_CLICK);
        Assert.True(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip != null && a.clip.name == Global.AU_CLICK).isPlaying);

        // Into the river's bank: one life of two is lost, and the boat comes back and races on.
        Player.Run("tilt 1");
        Until(() => Game.Instance.state != Game.ST_RUN);
        Player.Run("tilt 0");
        Until(() => Game.Instance.state == Game.ST_RUN);
        Player.Run("frames 40");   // the steering's average of the tilt settles
        Assert.Equal(1, Game.Instance.carLife);
        Assert.DoesNotContain("Life2", Player.Look());

        // The extra life gives it back.
        Touch(Place(Global.ITEM_LIFE, boat, 0));
        Assert.Equal(2, Game.Instance.carLife);
        Assert.Contains("image GameUI/Life/Life2\n", Player.Look());

        // The magnet pulls in a coin from the next lane, which pays as a touched one does.
        Touch(Place(Global.ITEM_MAGNET, boat, 0));
        Assert.Contains("GameUI/Magnet", Player.Look());
        int paid = Game.Instance.goldThisTime;
        Touch(Place(Global.ITEM_COIN, boat, 4));
        Assert.Equal(paid + value, Game.Instance.goldThisTime);

        // Invisible, the boat passes through a boat in its lane.
        Touch(Place(Global.ITEM_HIDING, boat, 0));
        Assert.Contains("GameUI/Invisible", Player.Look());
        CarTests.Boat other = new CarTests.Boat("inTheLane", boat.position.x, boat.position.z + 15, 0);
        Until(() => boat.position.z > other.GetZ(false) + 10);
        Assert.Equal(Game.ST_RUN, Game.Instance.state);
        Assert.Equal(2, Game.Instance.carLife);
    }

    // An item 15 ahead of the boat, dx to its side, the river's own taken back to their pools first.
    static Item Place(int type, Transform boat, float dx)
    {
        GameScene.Instance.ClearRoadItem();
        Item item = Item.CreateInstance(type, new Vector3(boat.position.x + dx, -1.5f, boat.position.z + 15));
        GameScene.Instance.list_items.Add(item);
        return item;
    }

    // Races on until the boat has taken the item.
    static void Touch(Item item)
    {
        GameObject g = item.transform.gameObject;
        Until(() => !g.active);
        Assert.DoesNotContain(item, GameScene.Instance.list_items);
    }

    static void Until(System.Func<bool> done)
    {
        for (int frames = 0; !done(); frames++)
        {
            Assert.True(frames < 200, "still waiting after 200 frames");
            Player.Run("frames 1");
        }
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
            // The wallet holds what the results showed as Gold, and keeps it.
            int gold = Screens.Num(s[17], "TotalCoin/CoinNum");
            Assert.True(gold > 0);
            Assert.Equal(s.Take(15).Sum(r => Screens.Num(r, "Gold")), gold);
            s = Screens.Looks(prefs, "click play;look;click Play;frames 130;tap;click Later;tilt 1;frames 40;look;click Restart;frames 130;look;tap;frames 40;look", rank.Url);
            Assert.Equal(gold, Screens.Num(s[0], "TotalCoin/CoinNum"));
            // Restart: a new race, from the touch to go on.
            Assert.Contains("dialog DlgOver", s[1]);
            Assert.Contains("dialog TouchToGo", s[2]);
            Assert.DoesNotContain("DlgOver", s[2]);
            Assert.Equal(0, Screens.Num(s[2], "GameUI/Nums/Distance"));
            Assert.DoesNotContain("TouchToGo", s[3]);
            Assert.True(Screens.Num(s[3], "GameUI/Nums/Distance") > 0);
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
