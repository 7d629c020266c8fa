/*
 * Holds the player's progress and settings as static fields mirrored into PlayerPrefs. The static
 * constructor runs Init, which reads the stored fields once, with a default per key, and rebuilds
 * the achievement list from four parallel tables indexed by achievement number. The update methods
 * and saveAchievement change a field and then call save. save writes every field, promotes any
 * achievement whose running total has met its goal, and flushes with PlayerPrefs.Save. The
 * reinforced rank getters read per-boat keys directly on each call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's data, kept through PlayerPrefs. It loads on first use, so nothing reads the
/// defaults or saves them over stored values before Init.
/// </summary>
public static class LocalDB
{
    /// <summary>
    /// PlayerPrefs key names. If one is renamed, the value stored under the old name is no longer
    /// read, and the field falls back to its default.
    /// </summary>
    private const string GOLD = "gold";
    private const string GOLD_NO_CONSUME = "goldNoConsume";
    private const string SELECT_CAR = "selectCar";
    private const string UNLOCK_CAR = "unlockCar";
    private const string SOUND_OFF = "soundOff";
    private const string SOUND_VOLUME = "soundVolume";
    private const string MUSIC_VOLUME = "musicVolume";
    private const string RATED = "rated";
    private const string PLAY_TIMES = "playTimes";
    private const string RUN_TIME = "runTime";
    private const string RUN_DISTANCE = "runDistance";
    private const string DESTROY_POLICE_CAR_NUM = "destroyPoliceCarNum";
    private const string HAS_GOT_ACHIEVEMENT = "hasGotAchievement";
    private const string HAS_CLICKED_ACHIEVEMENT_DLG = "hasClickedAchievementDlg";
    private const string GRAVITY_SENSOR = "gravitySensor";
    /// <summary>
    /// Prefix only: each achievement is stored under this string plus its index, so index 2 uses
    /// the key achievement2.
    /// </summary>
    private const string ACHIEVEMENT = "achievement";
    /// <summary>
    /// Per-boat prefixes: the getters append the boat number, so boat 3 reads reinforcedCoinRank3.
    /// </summary>
    private const string REINFORCED_COIN_RANK = "reinforcedCoinRank";
    private const string REINFORCED_NITROGEN_RANK = "reinforcedNitrogenRank";
    private const string REINFORCED_SCORE_RANK = "reinforcedScoreRank";

    /// <summary>
    /// Parallel to ACHIEVEMENT_INTRODUCTIONS, ACHIEVEMENT_GOLD and ACHIEVEMENT_GOALS, so entry i of
    /// each describes achievement i. Init reads Global.ACHIEVEMENT_NUMBER entries from each, so
    /// every table needs at least that many.
    /// </summary>
    private static readonly string[] ACHIEVEMENT_NAMES = { "Long Voyage", "Old Salt", "Police Wrecker", "Regular", "Treasure Keeper" };
    private static readonly string[] ACHIEVEMENT_INTRODUCTIONS = {
        "Sail 5000 m in all races.",
        "Race for 10 minutes in all.",
        "Wreck 3 police boats.",
        "Start 10 races.",
        "Collect 1000 gold in races."
    };
    /// <summary>
    /// Reward of each achievement, copied into AchievementData.gold. It is not paid out in this
    /// class.
    /// </summary>
    private static readonly int[] ACHIEVEMENT_GOLD = { 200, 300, 500, 300, 500 };
    /// <summary>
    /// Goals of runDistance, runTime, destroyPoliceCarNum, playTimes and goldNoConsume, in the
    /// order of the achievements.
    /// </summary>
    private static readonly float[] ACHIEVEMENT_GOALS = { 5000, 600, 3, 10, 1000 };

    /// <summary>
    /// Makes Init load PlayerPrefs only once, whether it is reached through the static constructor
    /// or an explicit call. Without this flag, a later call would replace unsaved in-memory values
    /// with the stored ones.
    /// </summary>
    private static bool hasInit = false;

    /// <summary>
    /// goldNoConsume, not gold, is the total that save compares with the fifth goal, 1000.
    /// </summary>
    public static int gold;
    public static int goldNoConsume;
    public static int selectCar;
    /// <summary>
    /// One bit per boat; boat 0 is free and unlocked from the start.
    /// </summary>
    public static byte unlockCar = 1;
    public static bool soundOff;
    /// <summary>
    /// These initialisers match the defaults Init passes to PlayerPrefs, so a fresh install gets
    /// the same values either way.
    /// </summary>
    public static float soundVolume = 1;
    public static float musicVolume = 1;
    public static bool rated;
    public static int playTimes;
    public static float runTime;
    public static float runDistance;
    public static int destroyPoliceCarNum;
    public static bool hasGotAchievement;
    public static bool hasClickedAchievementDlg;
    public static float _gravitySensor = 1;
    /// <summary>
    /// The last board read; kept in memory only.
    /// </summary>
    public static List<TaltetixRankItem> rankList = new List<TaltetixRankItem>();
    /// <summary>
    /// Init fills this with one AchievementData per achievement, in index order. save uses each
    /// entry's index to pick its total and goal.
    /// </summary>
    public static List<AchievementData> achievementsStatusList = new List<AchievementData>();

    static LocalDB()
    {
        // Runs Init before any static member is used, so a read never sees the initialiser
        // defaults in place of the stored values.
        Init();
    }

    public static void Init()
    {
        if (hasInit)
        {
            return;
        }
        hasInit = true;

        gold = PlayerPrefs.GetInt(GOLD, 0);
        goldNoConsume = PlayerPrefs.GetInt(GOLD_NO_CONSUME, 0);
        selectCar = PlayerPrefs.GetInt(SELECT_CAR, 0);
        // Stored as an int but cast to byte, so only the low eight bits survive.
        unlockCar = (byte)PlayerPrefs.GetInt(UNLOCK_CAR, 1);
        // Booleans are stored as 1 or 0; any other stored int reads as false.
        soundOff = PlayerPrefs.GetInt(SOUND_OFF, 0) == 1;
        soundVolume = PlayerPrefs.GetFloat(SOUND_VOLUME, 1);
        musicVolume = PlayerPrefs.GetFloat(MUSIC_VOLUME, 1);
        rated = PlayerPrefs.GetInt(RATED, 0) == 1;
        playTimes = PlayerPrefs.GetInt(PLAY_TIMES, 0);
        runTime = PlayerPrefs.GetFloat(RUN_TIME, 0);
        runDistance = PlayerPrefs.GetFloat(RUN_DISTANCE, 0);
        destroyPoliceCarNum = PlayerPrefs.GetInt(DESTROY_POLICE_CAR_NUM, 0);
        hasGotAchievement = PlayerPrefs.GetInt(HAS_GOT_ACHIEVEMENT, 0) == 1;
        hasClickedAchievementDlg = PlayerPrefs.GetInt(HAS_CLICKED_ACHIEVEMENT_DLG, 0) == 1;
        _gravitySensor = PlayerPrefs.GetFloat(GRAVITY_SENSOR, 1);

        // Clearing keeps the same list object, so references held elsewhere see the rebuilt
        // entries.
        achievementsStatusList.Clear();
        for (int i = 0; i < Global.ACHIEVEMENT_NUMBER; i++)
        {
            AchievementData achievement = new AchievementData();
            achievement.index = i;
            achievement.name = ACHIEVEMENT_NAMES[i];
            achievement.introduction = ACHIEVEMENT_INTRODUCTIONS[i];
            achievement.gold = ACHIEVEMENT_GOLD[i];
            // An achievement with no stored key starts as not finished.
            achievement.status = (byte)PlayerPrefs.GetInt(ACHIEVEMENT + i, AchievementDlg.STATUS_NO_FINISHED);
            achievementsStatusList.Add(achievement);
        }
    }

    /// <summary>
    /// Writes everything; an unfinished achievement whose total has reached its goal becomes
    /// ready to receive on the way.
    /// </summary>
    public static void save()
    {
        PlayerPrefs.SetInt(GOLD, gold);
        PlayerPrefs.SetInt(GOLD_NO_CONSUME, goldNoConsume);
        PlayerPrefs.SetInt(SELECT_CAR, selectCar);
        PlayerPrefs.SetInt(UNLOCK_CAR, unlockCar);
        PlayerPrefs.SetInt(SOUND_OFF, soundOff ? 1 : 0);
        PlayerPrefs.SetFloat(SOUND_VOLUME, soundVolume);
        PlayerPrefs.SetFloat(MUSIC_VOLUME, musicVolume);
        PlayerPrefs.SetInt(RATED, rated ? 1 : 0);
        PlayerPrefs.SetInt(PLAY_TIMES, playTimes);
        PlayerPrefs.SetFloat(RUN_TIME, runTime);
        PlayerPrefs.SetFloat(RUN_DISTANCE, runDistance);
        PlayerPrefs.SetInt(DESTROY_POLICE_CAR_NUM, destroyPoliceCarNum);
        PlayerPrefs.SetInt(HAS_GOT_ACHIEVEMENT, hasGotAchievement ? 1 : 0);
        PlayerPrefs.SetInt(HAS_CLICKED_ACHIEVEMENT_DLG, hasClickedAchievementDlg ? 1 : 0);
        PlayerPrefs.SetFloat(GRAVITY_SENSOR, _gravitySensor);

        // Built in achievement order, so totals[i] pairs with ACHIEVEMENT_GOALS[i], and int counts
        // widen to float for the comparison. For example, a runDistance of 5200 meets goal 5000,
        // so achievement 0 becomes ready to receive.
        float[] totals = { runDistance, runTime, destroyPoliceCarNum, playTimes, goldNoConsume };
        foreach (AchievementData achievement in achievementsStatusList)
        {
            // Only unfinished achievements are promoted, so a ready or received one never falls
            // back. The status is written for every entry either way.
            if (achievement.status == AchievementDlg.STATUS_NO_FINISHED
                && totals[achievement.index] >= ACHIEVEMENT_GOALS[achievement.index])
            {
                achievement.status = AchievementDlg.STATUS_NO_RECEIVED;
            }
            PlayerPrefs.SetInt(ACHIEVEMENT + achievement.index, achievement.status);
        }

        // Flushes all the Set calls above to storage in one step.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Matches by display name, so every entry with that name changes. An unknown name changes
    /// nothing but still saves. Setting an entry back to not finished lets save promote it again at
    /// once if its goal is already met.
    /// </summary>
    public static void saveAchievement(string name, int status)
    {
        foreach (AchievementData achievement in achievementsStatusList)
        {
            if (achievement.name == name)
            {
                achievement.status = (byte)status;
            }
        }
        save();
    }

    /// <summary>
    /// Each of these setters writes every key through save, not just the one it changes.
    /// </summary>
    public static void updateSoundOff(bool value)
    {
        soundOff = value;
        save();
    }

    public static void updateSoundVolume(float volume)
    {
        soundVolume = volume;
        save();
    }

    public static void updateMusicVolume(float volume)
    {
        musicVolume = volume;
        save();
    }

    /// <summary>
    /// Read straight from PlayerPrefs on each call, giving 0 when the boat has no stored rank; Init
    /// does not load these keys.
    /// </summary>
    public static int getReinforcedCoinRank(int car)
    {
        return PlayerPrefs.GetInt(REINFORCED_COIN_RANK + car, 0);
    }

    public static int getReinforcedNitrogenRank(int car)
    {
        return PlayerPrefs.GetInt(REINFORCED_NITROGEN_RANK + car, 0);
    }

    public static int getReinforcedScoreRank(int car)
    {
        return PlayerPrefs.GetInt(REINFORCED_SCORE_RANK + car, 0);
    }
}

/// <summary>
/// One achievement as LocalDB keeps it; status is one of the AchievementDlg.STATUS_ values.
/// </summary>
public class AchievementData
{
    public int index;
    public string name;
    public string introduction;
    public int gold;
    public byte status;
}
