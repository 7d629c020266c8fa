/*
 * Holds the game's tuning numbers, resource paths, sound keys and a few mutable flags as static
 * members of a class that cannot be instantiated. Per-car tables are parallel arrays of five
 * entries, one per car index, and several static readonly values are computed from others while
 * the type initializes, in declaration order. The static fields that are not readonly, such as
 * score, distance and the pause flag, keep one shared value for the whole run.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class Global
{
    //Common
    public const int SALT = -8416253;
    //金币值
    public const int COIN = 5;
    //隐身保持时间
    public const float HIDING_LAST_TIME = 5f;
    //磁铁保持时间
    public const float MAGNET_LAST_TIME = 7f;
    /// <summary>
    /// Unlike the constants around them, these flags are writable from anywhere and nothing in this
    /// class sets them back.
    /// </summary>
    public static bool isShowMagnet = false;
    public static bool isShowHiding = false;
    /// <summary>
    /// SoundManager passes these two strings as the channel names for music and for effects.
    /// </summary>
    public const string MUSIC = "music";
    public const string SOUND = "sound";
    public const int MAX_CAR_LIFE_NUM = 5;
    public const int TOTAL_CAR = 5;
    public const string DEFAULT_PLAYER_NAME = "player";
    public static readonly string[] AU_GAMEBG = { "gamebg1", "gamebg2" };
	//两种音乐
	public enum GAME_MUSIC
	{
		GAMEBG1,
		GAMEBG2
	};
	/// <summary>
	/// Entries line up with GAME_MUSIC by position: GAMEBG1 (0) with "gamebg1", GAMEBG2 (1) with
	/// "gamebg2".
	/// </summary>
	public static readonly string[] GAME_MUSIC_NAME = new string[] { "gamebg1", "gamebg2" };

	//音效
	/**
	 *碰撞音效 car_collision.mp3  target_structure_destroyed.mp3  tank_explosion.mp3
	 *转弯音效 car_turn.mp3  joystick_small.mp3
	 *吃金币音效 eat_coins.mp3
	 *点击音效 click.mp3
	 */
	
	public enum GAME_SOUND
	{
		CAR_COLLISION,			//汽车碰撞开始不可动
		CAR_TURN,				//汽车转弯
		CLICK,					//点击
		EAT_TOOL,				//泡泡
		RUN,					//开启之后的强劲动力
        START,
		COIN					//吃金币
		
	};

	/// <summary>
	/// The AU_ names can appear here before their declarations only because they are const and
	/// fixed at compile time; as static readonly fields they would still be null when this array is
	/// built.
	/// </summary>
	public static readonly string[] GAME_SOUND_NAME = new string[] {
		AU_COLLISION,
		AU_TURN,
		AU_CLICK,
        AU_COINS,
        "hurt",
		AU_RUN,
		AU_START
	};   
	public enum MAIN_MUSIC
	{ 
		MENU_SOUND
	};

	public enum MAIN_SOUND
	{ 
		CLICK
	};
	public const int P_EFFECT = 100;
	public const int P_CAR = 200;//对象池
	public const int P_ITEM = 300;//对象池
	public const int P_SCENE = 400;//对象池
	public const int P_SIZE_SCENE = 2;// 场景总类  目前2个
    public const int P_SIZE_CAR = 4;// 赤儿的对象池
    /// <summary>
    /// The four entries line up by position with ITEM_NAME and with ITEM_COIN to ITEM_LIFE (0 to
    /// 3), so index 0 is the coin pool of 30.
    /// </summary>
    public static readonly int[] P_SIZE_ITEM = new int[] { 30, 1, 1, 1 }; // 每种商品的对象池
    public static readonly float[] RANDOM_OBJ_POSX = new float[] { -4, 0, 4 };// 商品随机出现的位置
    public static readonly float[] DUCK_BOUNDS = new float[] { -4 , 0, 4 };
    public static readonly float[] GENERATE_ITEM_TIMESETP = new float[] { 2f, 5f };//产生物体的出现时间
    /// <summary>
    /// The values rise to 1, so read as cumulative bounds they leave shares of 0.7, 0.15, 0.1 and
    /// 0.05 for the four entries of ITEM_NAME.
    /// </summary>
    public static readonly float[] GENERATE_ITEM_RATE = new float[] { 0.7f, 0.85f, 0.95f, 1f };//物体出现概率
    public static readonly string[] ITEM_NAME = new string[] {"Item/Coin","Item/Magnet","Item/Hiding","Item/Life"};//物体名称
    public const float COIN_MOVE_DISTANCE = 30.0f;//金币的移动距离
    public const int ITEM_COIN = 0;//自动吸币
    public const int ITEM_MAGNET = 1;//磁铁
    public const int ITEM_HIDING = 2;//隐身
    public const int ITEM_LIFE = 3;//加命
    /// <summary>
    /// ITEM_NITROGEN to ITEM_OBSTACLEH (4 to 10) have no entry in ITEM_NAME or P_SIZE_ITEM, which
    /// stop at index 3.
    /// </summary>
    public const int ITEM_NITROGEN = 4;
    public const int ITEM_KNIFE = 5;//障碍
    public const int ITEM_BOTTLE = 6;//障碍
    public const int ITEM_STICK = 7;//障碍
    public const int ITEM_UNKNOWN = 8;//不可见障碍物
    public const int ITEM_OBSTACLEV = 9;//障碍物 150米后出现
    public const int ITEM_OBSTACLEH = 10;//障碍物 280米后出现
    public const int OBSTACLEV_MASS = 10;//障碍物 
    public const int OBSTACLEV_DRAG = 10;//障碍物 
    public const int GENERATE_ITEM_DIS = 500;//物体产生的距离
    public static readonly string[] SCENE_NAME = new string[] {"scenes/scene1","scenes/scene2","scenes/scene3","scenes/scene4","scenes/scene5" }; //场景名称
    /// <summary>
    /// Computed from SCENE_NAME, declared above it, so it is 5; placed above SCENE_NAME it would
    /// read a null array during type initialization and throw.
    /// </summary>
    public static readonly int MAX_SCENE_NUM = SCENE_NAME.Length;//场景数量
    /// <summary>
    /// SCENE_CITY_RIVER to SCENE_CITY_AND_OCEAN run 0 to 4, matching the five SCENE_NAME positions.
    /// </summary>
    public const int SCENE_CITY_RIVER = 0;//城市和小河
    public const int SCENE_OCEAN = 1;//大海
    public const int SCENE_RIVER_WAY = 2;//小河
    public const int SCENE_TUNNEL = 3;//隧道
    public const int SCENE_CITY_AND_OCEAN = 4;//城市和大海

    //Car
    public static readonly int CAR_BASE_NITROGENTIME_CAP = 6;//初始的氮气次数
    public static readonly int CAR_BASE_SCORE_CAP = 80;//初始的吃分数个数
    public static readonly int CAR_BASE_COIN_CAP = 2;//初始的吃金币个数
    public static readonly int CAR_NITROGENTIME_CAP_PER_RANK = 2;//每等级增加的氮气氮气次数
    public static readonly int CAR_SCORE_CAP_PER_RANK = 20;//每等级增加的的吃分数个数
    public static readonly int CAR_COIN_CAP_PER_RANK = 2;//每等级增加的的吃金币个数
    public const float MAX_CAR_TURN_ANGLE = 60.0f;//最大转弯角度
    public const float MYMOTO_TURN_ANGLE_Z_SENCITIVITY = 250f;
    public const float MYMOTO_TURN_ANGLE_Y_SENCITIVITY = 20f;
    /// <summary>
    /// This table and the car tables after it hold five entries each, one per BOAT1 to BOAT5 index
    /// (0 to 4), matching TOTAL_CAR.
    /// </summary>
    public static readonly int[] CAR_LIFE = new int[] { 1, 2, 3, 4, 5 };//赛车的血量
    public static readonly int[] CAR_COIN_RANK = new int[] { 1, 1, 2, 3, 3 };//赛车提升个数 1级 7级  13级 17级 最大
    public static readonly int[] CAR_SCORE_RANK = new int[] { 1, 1, 2, 3, 4 };//赛车提升倍数 1级 7级  13级 17级 最大
    public static readonly int[] CAR_NITROGEN_RANK = new int[] { 1, 1, 2, 2, 4 };//赛车冲速效果倍数 1级 7级  13级 17级 最大
    public static readonly int[] CAR_PRICE = new int[] { 0, SALT + 20000, SALT + 50000, SALT + 100000, SALT + 500000 };//赛车价格
    public static readonly int[] OPEN_CAR_PRIZE = new int[] { 0, 400, 1500, 2500, 3500 };//开赛车时的奖励
    /// <summary>
    /// One array per car in BOAT1 to BOAT5 order, with one to three upgrade prices each, so index
    /// by car and then by upgrade level and check that level against the array length.
    /// </summary>
    public static readonly List<int[]> CAR_RENIFORCE_COIN_PRICE = new List<int[]>{  
                                                                 new int[]{500},//山猫
                                                                 new int[]{500},//螳螂侠
                                                                 new int[]{1600,4900},//猪小八
                                                                 new int[]{4900,14800},
                                                                 new int[]{4900,14800,44500}
    };//升级价格
    /// <summary>
    /// This and CAR_RENIFORCE_SCORE_PRICE share that shape, but lengths differ per table: the
    /// second car has two prices here and one in the coin table.
    /// </summary>
    public static readonly List<int[]> CAR_RENIFORCE_NITROGEN_PRICE = new List<int[]>{  
                                                                 new int[]{300},//山猫
                                                                 new int[]{300,1000},//螳螂侠
                                                                 new int[]{1000,3100},//猪小八
                                                                 new int[]{1000,3100,9400},
                                                                 new int[]{9400,28300}
    };//升级价格
    public static readonly List<int[]> CAR_RENIFORCE_SCORE_PRICE = new List<int[]>{  
                                                                 new int[]{400},//山猫
                                                                 new int[]{400,1300},//螳螂侠
                                                                 new int[]{1300,4000},//猪小八
                                                                 new int[]{4000,12100},
                                                                 new int[]{12100,36400}
    };//升级价格
    public static readonly float[] MY_CAR_MASS = new float[]{3,3,3,3,3};//Car质量   越大跳得越高
    /// <summary>
    /// Only sized, so all five drag values are 0.
    /// </summary>
    public static readonly float[] MY_CAR_DRAG = new float[5];//Car阻力系数
    /// <summary>
    /// Its z of 80 feeds NPC_CAR_SPEED and SCORE_MULTI_STEP below.
    /// </summary>
    public static readonly Vector3 START_CAR_SPEED = new Vector3(0, 0, 80);                  //Car车初速度
    public static readonly float[] MAX_CAR_SPEED = new float[] { 
        200,//山猫
        220, //骷髅女
        240,//外星人
        250,//鬼
        250
    };//Car车最大速度
    public static readonly int[] EXTENDED_CAR_SPEED = new int[]{
        1,
        1,
        2,
        2,
        4,
    };//Car提速倍数
    public static readonly int[] MAX_CAR_SPEED_INT = new int[]{
       1,//山猫
        2,//螳螂侠
        3,//猪小八
        3,//养猪佬
        4,//母猪
    };//Car车最大速度
    /// <summary>
    /// Built from MAX_CAR_SPEED, which must stay declared above it: 180/200 = 0.9, 180/220 ≈ 0.818,
    /// 180/240 = 0.75 and 180/250 = 0.72 for the last two cars.
    /// </summary>
    public static readonly float[] SPEED_RATE = new float[]{180f/MAX_CAR_SPEED[0],//山猫    速度为1/100倍  高于5/8的倍率时背景会出问题 所以系数最大为3/4
                                         180f/MAX_CAR_SPEED[1],//山猫    速度为1/100倍
                                         180f/MAX_CAR_SPEED[2],//山猫    速度为1/100倍
                                         180f/MAX_CAR_SPEED[3],//山猫    速度为1/100倍
                                         180f/MAX_CAR_SPEED[4]//山猫    速度为1/100倍
    };
    public static readonly Vector3[] CAR_ACCS = new Vector3[] { new Vector3(0,0,10),//车的每种类型
                                                                new Vector3(0,0,15),
                                                                new Vector3(0,0,18),
                                                                new Vector3(0,0,12),
                                                                new Vector3(0,0,18),
                                                               };//Car车加速度
    /// <summary>
    /// Derived from START_CAR_SPEED.z = 80: 80 × 0.6 = 48 and 80 × 0.8 = 64, a low and a high
    /// bound.
    /// </summary>
    public static readonly float[] NPC_CAR_SPEED = new float[] { START_CAR_SPEED.z * 0.6f , START_CAR_SPEED.z * 0.8f };//NpcCar速度范围
    public static readonly float[] NPC_CAR_SPACE = new float[] { 30, 200 };//NpcCar间隔范围
    public static readonly float NPC_CAR_ALARM_DIS = 30;//Npc前方车距离多少米警报
    /// <summary>
    /// Splits each car's gain from start to top speed into five steps: (200 − 80) / 5 = 24 for the
    /// first car, then 28, 32, 34 and 34.
    /// </summary>
    public static readonly float[] SCORE_MULTI_STEP = new float[] { (MAX_CAR_SPEED[0] - START_CAR_SPEED.z) / 5, 
                                                                    (MAX_CAR_SPEED[1] - START_CAR_SPEED.z) / 5,
                                                                    (MAX_CAR_SPEED[2] - START_CAR_SPEED.z) / 5,
                                                                    (MAX_CAR_SPEED[3] - START_CAR_SPEED.z) / 5,
                                                                    (MAX_CAR_SPEED[4] - START_CAR_SPEED.z) / 5
                                                                  };//分数倍率递增的步长  Left
    public static readonly int[] SCORE_MULTI_STEP_INT = new int[] { 1, 2, 2, 3, 3 };//分数倍率递增得速度步长
    public static readonly int[] ORIGINAL_SCORE_MULTI_STEP_INT = new int[] { 1,1,1,2,2 };//分数倍率递增得速度步长
    //NpcCar
    public static readonly float[] NPC_CAR_MASS = new float[] { 2, 3, 10, 3, 3, 1, 1, 1, 1, 3, 3 };//NpcCar质量
    public static readonly float[] NPC_CAR_DRAG = new float[] { 2, 3, 4, 3, 3, 1, 1, 2, 1, 30, 30 };//NpcCar阻力系数
    public static readonly string[] NPC_CAR_NAME = { 
                                                        "Boats/NPCBoats/NPCBoat1", 
												        "Boats/NPCBoats/NPCBoat2",  
												        "Boats/NPCBoats/NPCBoat3",
                                                        "Boats/NPCBoats/NPCBoat4",
                                                        "Boats/NPCBoats/NPCBoat5",
                                                        "Boats/NPCBoats/NPCBoat6"
                                                    };//NpcCar
    public static readonly float[] NPC_CAR_PRODUCE_PROBABILITY = new float[] {0.1f,0.2f,0.3f,0.4f,0.5f,0.6f,0.7f,0.85f, 1 };//NpcCar 产生概率
    /// <summary>
    /// Taken from NPC_CAR_NAME's length, 6, which is why that array is declared first.
    /// </summary>
    public static readonly int NPC_CAR_TYPE = NPC_CAR_NAME.Length;//NPC Car类型

    //Game
    public static bool m_gamePause = false;
    public static int m_scoreMultiFactor = 1;//分数倍数
    public static float m_score = 0.0f;//人物分数
    public static float m_distance = 0.0f;//人物距离
    public static int propsType = -1;//上次获取的道具类型
    public static int maxNpcCarNum = 4;//最大的Npc车数量
    public const int CAR_PLAYER = 100;
    public const int BOAT1 = 0;   //山猫
    public const int BOAT2 = 1;   //螳螂侠
    public const int BOAT3 = 2;   //猪小八
    public const int BOAT4 = 3;   //养猪佬
    public const int BOAT5 = 4;   //母猪
    public const int BOAT6 = 5;//鬼船
    /// <summary>
    /// MOTO_0 to MOTO_3 add MOTO_MIN to BOAT1 to BOAT4, giving 6 to 9, so MOTO_MAX (9) equals
    /// MOTO_3 and POLICE_CAR_TYPE (10) sits just past them.
    /// </summary>
    public const int MOTO_MIN = 6;
    public static readonly string[] MOTO_NAME = {//游戏中出现的摩托车种类
		"SKY WALKER0", 
		"BONE COLLECTORT",  
		"ALIEN",
        "GHOST"
	};
    public const int MOTO_0 = BOAT1 + MOTO_MIN;   //天行者
    public const int MOTO_1 = BOAT2 + MOTO_MIN;   //收骨者
    public const int MOTO_2 = BOAT3 + MOTO_MIN;   //外星人
    public const int MOTO_3 = BOAT4 + MOTO_MIN;//鬼
    public const int MOTO_MAX = 9;
    public const int POLICE_CAR_TYPE = 10;
    public const string POLICE_CAR = "Car/PoliceCar";//警车prehub路径
    public const float POLICE_ACTIVE_INTERVAL = 10f;//警车激活时间
    public const float MIN_KEEP_CHASE_TIME = 2.0f;//最小持续追击时间 单位秒
    public const float MAX_KEEP_CHASE_TIME = 4.0f;//最大持续追击时间 单位秒
    /// <summary>
    /// Taken from MOTO_NAME's length, 4.
    /// </summary>
    public static readonly int MAIN_MOTO_NUM = MOTO_NAME.Length;//摩托车数量
    public const int ACHIEVEMENT_NUMBER = 5;//成就数目
    public const int MAX_NPCCAR_ON_SCENE = 10;//同方向同一车道最多10辆npc车
    public const int MIN_NPCCAR_ON_SCENE = 4;//同方向同一车道最少4辆npc车
    public const int GENERATE_NPCCAR_DIS = 400;//npc车生成的距离
    public const float GENERATE_NPCCAR_INTERVAL = 0.5f;//npc车生成的时间间隔
    public static readonly int MAX_REINFORCED_SCORE_MUTIPLE = 5;
    public const int MAX_CAR_REINFORCED = 6;
    /// <summary>
    /// Not readonly, so any code may change this value during play.
    /// </summary>
    public static float SELECTEDCAR_CAR_ORIGINAL_POSITION = 100;//Game场景一赛车在世界坐标中的位置
    public static readonly string MOTO_ANIMATIONS_RIDE_ON = "rideOn"; //骑摩托车动画关键字 右侧伸出甩甩甩
    public static readonly string MOTO_ANIMATIONS_READY_TO_GO = "readyToGo"; //进入游戏动画关键字  倒退 前进 甩身体
    public static readonly string MOTO_ANIMATIONS_RUNNING = "running"; //持续动画关键字  按照游戏速度循环
    public static readonly string MOTO_ANIMATIONS_READYTOATTACKING = "readyToAttacking"; //遇到障碍动画关键字 后退一米
    public static readonly string MOTO_ANIMATIONS_ATTACKING = "attacking"; //摩托车动画关键字 开启氮气加速动画关键字 前进一米
    public static readonly string MOTO_ANIMATIONS_DEATH = "death"; //被警车追赶 摩托车车手的死亡动画 下马  挥手告别

    public const string APP_ID = "com.pelrevik.YachtRaching";
    public const int FRAME_RATE = 40;
    public const string MORE_URL = "https://play.google.com/store/apps/developer?id=Sample+Studio";
    public const string RATE_URL = "http://play.google.com/store/apps/details?id=com.pelrevik.YachtRaching";
    public const float BRAKE_INTERVAL = 5.0f;//踩刹车间隔
    public const float NITROGEN_EAT_TIMES_FILL_BOTTLE = 1.6666666f;
    /// <summary>
    /// The HALF_ values are these halved by hand, 480 / 2 = 240 and 854 / 2 = 427; change them in
    /// pairs.
    /// </summary>
    public const float SRC_WIDTH = 480.0f;//原始大小
    public const float SRC_HEIGHT = 854.0f;//原始大小
    public const float HALF_SRC_WIDTH = 240.0f;//原始大小
    public const float HALF_SRC_HEIGHT = 427.0f;//原始大小
    public const string RES_ROOT = "swf/Res.swf:";//资源库
    public const string GAMEUI_ROOT = "swf/GameUI.swf:";//游戏界面
    public const float ROAD_HALF_SIZE = 5.5f;//路宽度的一半
    public const string RANK_TAG = "Scores";
    public const int RUN_SPEED_PER_SEC = 90;//每秒距离
    public const int MAX_RANK_SIZE = 8;//排行集合大小
    public const float WARNNING_LINE = 2.0f;//警戒线

    public static readonly float COMBOS_TIME = 5.0f;//Combo间隔时间单位秒

    /// <summary>
    /// Channels are divided by 255 to turn 0–255 values into Color's 0–1 range, so 24 / 255 ≈
    /// 0.094.
    /// </summary>
    public static readonly List<Color> SKYBOX_COLOR = new List<Color>() { Color.yellow, new Color(24 / 255.00f, 116 / 255.00f, 60/ 255.00f, 1), new Color(50 / 255.00f, 153 / 255.00f, 130 / 255.00f, 1), Color.grey };//switch skybox color

    public static readonly float SKYBOX_COLOR_CHANGE_TIME = 8.0f;//每个skybox color持续时间

    /// <summary>
    /// A writable static flag, reached as Global.Test and separate from the Test component class.
    /// </summary>
    public static bool Test = true;
    /// <summary>
    /// MIN_SCENE_LOOP (2) is below MAX_SCENE_LOOP (3), giving a range of two or three.
    /// </summary>
    public const int MAX_SCENE_LOOP = 3;
    public const int MIN_SCENE_LOOP = 2;

    /// <summary>
    /// Sound names used by GAME_SOUND_NAME above; they must stay const for that array's forward
    /// references to work.
    /// </summary>
    public const string AU_MENU = "menuSound";
	public const string AU_CLICK = "click";
    public const string AU_COLLISION = "car-collision";
    public const string AU_TURN = "car_turn";
	public const string AU_COINS = "eat_coins";
	public const string AU_POLICE = "jingche";
	public const string AU_RUN = "run";
	public const string AU_START = "start";

    public static readonly float SIGHT_GREEN_SCALE_TIME = 0.5f;

    public static readonly float POPUP_DIALOG_ANIMATION_TIME = 0.2f;

    public static readonly float PLAY_ADDCOIN_ANIMATION_TIME = 0.4f;

    /// <summary>
    /// A private constructor on a sealed class leaves only the static members usable.
    /// </summary>
    private Global()
    {
    }
}
