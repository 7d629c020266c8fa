using System.Collections.Generic;
using System.Linq;
using Xunit;

// LocalDB's achievement statuses: save, and what a restart (a second player process
// with the same PlayerPrefs file) reads back. LocalDB loads once per process, so the in-process part
// sets every value it relies on and restores them afterwards.
public class LocalDBTests
{
    const int Open = 0, Ready = 1, Received = 2;

    [Fact]
    public void SaveMarksOnlyUnfinishedAchievementsWhoseTotalReachedItsGoal()
    {
        string prefs = Run.NewPrefs();
        int[] statuses = Keep(() =>
        {
            List<AchievementData> a = LocalDB.achievementsStatusList;
            int[] before = { Open, Open, Received, Ready, Open };
            for (int i = 0; i < 5; i++) a[i].status = (byte)before[i];
            LocalDB.runDistance = 5000;        // goal reached exactly
            LocalDB.runTime = 599.5f;          // just short of 600
            LocalDB.destroyPoliceCarNum = 7;   // reached, but already received
            LocalDB.playTimes = 9;             // short, but already waiting: stays
            LocalDB.goldNoConsume = 1000;      // goal reached exactly
            LocalDB.gold = 4321;
            InProcess.WithEnv("PLAYERPREFS", prefs, LocalDB.save);
        });
        Assert.Equal(new[] { Ready, Open, Received, Ready, Ready }, statuses);

        // A restart reads the same statuses and gold back.
        string[] screen = Steps.Run(prefs, "click achievement;look", "click backBtn;click play;look");
        Assert.Equal(new[] { Ready, Open, Received, Ready, Ready }, Rows(screen[0]));
        Assert.Contains("label TotalCoin/CoinNum: 4321\n", screen[1]);
    }

    // Row i of the achievement dialog: a waiting reward shows "new" and the receive button, a
    // received one the button alone, an unfinished one neither.
    static int[] Rows(string screen) => Enumerable.Range(1, 5).Select(i =>
        screen.Contains("  image Item" + i + "/new\n") ? Ready
        : screen.Contains("  button Item" + i + "/receiveBtn\n") ? Received : Open).ToArray();

    // Runs body on LocalDB, returns the statuses it left, and puts the values back as they were.
    static int[] Keep(System.Action body)
    {
        List<byte> statuses = LocalDB.achievementsStatusList.Select(a => a.status).ToList();
        float distance = LocalDB.runDistance, time = LocalDB.runTime;
        int police = LocalDB.destroyPoliceCarNum, plays = LocalDB.playTimes, kept = LocalDB.goldNoConsume, gold = LocalDB.gold;
        try
        {
            body();
            return LocalDB.achievementsStatusList.Select(a => (int)a.status).ToArray();
        }
        finally
        {
            for (int i = 0; i < statuses.Count; i++) LocalDB.achievementsStatusList[i].status = statuses[i];
            LocalDB.runDistance = distance; LocalDB.runTime = time; LocalDB.destroyPoliceCarNum = police;
            LocalDB.playTimes = plays; LocalDB.goldNoConsume = kept; LocalDB.gold = gold;
        }
    }
}
