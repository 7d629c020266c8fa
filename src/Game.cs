/*
 * Runs one endless boat race as a Unity MonoBehaviour, with a state number in _curState selecting
 * what Update does each frame. In the running state it steers the player's boat by tilt and touch,
 * keeps the camera with it, generates and scrolls road items and NPC boats, tests collisions and
 * adds up distance and score. Setup goes through FirstStart, which caches camera children, shaders
 * and the UI and scene singletons, then InitGame, which loads the chosen boat through LoadMyCar
 * and starts the countdown; later runs go through RestartGame. Boat, camera and speed data live
 * mostly in static fields, so they are shared across instances and carry over from run to run.
 * Writing the state property runs entry side effects, such as speed resets, life loss or the
 * game-over notification, before the new value is stored.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NorvaDex.Patterns;
using NorvaDex;
using NorvaDex.Interfaces;

using UnityEngine;
using Object = UnityEngine.Object;
using GameObject = UnityEngine.GameObject;
using Vector3 = UnityEngine.Vector3;
using Camera = UnityEngine.Camera;
using Vector2 = UnityEngine.Vector2;
using Matrix4x4 = UnityEngine.Matrix4x4;
using Quaternion = UnityEngine.Quaternion;
using Screen = UnityEngine.Screen;

using NorvaDex.Utils;

/// <summary>
/// Expects FirstStart to run before any Update does real work, because Update returns early while
/// scene is still null.
/// </summary>
public class Game : MonoBehaviour
{
    /// <summary>
    /// Chooses how UpdateMyCarByGravitySense changes forward speed each frame; it is written
    /// through curSpeedState so the looping engine sound follows each change.
    /// </summary>
    public enum SPEED_STATE
    {
        NORMAL = 0,
        SPEED_UP = 1,
        SLOW_DOWN = 2,
        BRAKE = 3
    };
    /// <summary>
    /// Within this class racerStateInRun is only ever reset to NOPROPS, which InitGame does.
    /// </summary>
    public enum RACER_STATE
    {
        NOPROPS = 0,
        PICKINGPROPS = 1,
        HADPROPS = 2,
        SIGHTING = 3,
        ATTACKING = 4
    }
    /// <summary>
    /// The values are not contiguous, and the state setter and Update switch on them by value, so a
    /// new state needs its own distinct number.
    /// </summary>
    public const int ST_START = 0,
                     ST_RUN = 1,
                     ST_OVER = 2,
                     ST_AFTER_COLLIDE = 5,
					 ST_PAUSE = 6,
					 ST_RESET = 7,
                     ST_COUNTDOWN = 10,
                     ST_DEMO = 11,
				     ST_ROTATE_CAMERA = 12,
				     ST_ROTATE_CAMERA_ANGLE = 13,
                     ST_READYTORIDE = 14,
                     ST_RIDEON_ANIMATION = 15,
                     ST_READYTOGO_ANIMATION = 16;
    private const int FORWARD = 0,
                      LEFT = 1,
                      RIGHT = 2;
    private const float finalCameraRotateX = 25;//视角修改——25度

    /// <summary>
    /// LoadMyCar destroys the previous instance when this is non-null, so only one player boat
    /// exists at a time.
    /// </summary>
    private static GameObject mycar = null;//null 用来检查是否加载，销毁——FirstStart
    public static Transform mycar_transform = null;//FirstStart
    /// <summary>
    /// Captured by LoadMyCar right after instantiation; Reset restores x, y and rotation from these
    /// but keeps the current z, so a respawn happens where the boat stopped.
    /// </summary>
    private static Vector3 mycar_initialPos;
    private static Vector3 mycar_initEulerAngle;
    private static Quaternion mycar_initRotation;
    private static Collider mycar_collider = null;//FirstStart
    private static Rigidbody mycar_rigidbody = null;//FirstStart
    private static GameObject mycar_water = null;//FirstStart
    private static Animation mycar_animation = null;
    private Material skyBoxMaterialUp;
    private Material skyBoxMaterialDown;

    private static Transform camera_transform = null;
    private static Camera mainCamera;
    private static ParticleEmitter speedLine;
    public static ParticleEmitter rain;

    /// <summary>
    /// The camera is placed at camera_move + camera_initOffset while following the boat;
    /// ReviseCameraX moves camera_move.x toward a target x in small steps.
    /// </summary>
    private static Vector3 camera_move;
    private static Vector3 camera_initOffset;
    public static float camera_car_init_distance = 0;
    public static Vector3 camera_initialPos;

    /// <summary>
    /// -1 matches no case in Update's switch, so nothing state-driven runs before the first state
    /// is set.
    /// </summary>
    private int _curState = -1;
    private float speed_after_collide;
	private float game_start_time;
	private float updatetime;
    public static Vector3 _moveSpeed;
    private static Vector3 _moveAcc;//car acc and speed
    private SPEED_STATE _curSpeedState = SPEED_STATE.NORMAL;
    private float position;
    private float cameraAngleX = 0;
    public static float acc_DirX = 0;
    private GameObject knife;
    private GameObject bottle;
    private GameObject stick;
    private GameObject propsJunction;
    public List<GameObject> bombList;
    private Dictionary<int, GameObject> propsMap = new Dictionary<int, GameObject>();
    private Transform score;
    public int goldThisTime = 0;
    private float timerCollide = 0;//animation keep time
    private List<GameObject> removedBombList = new List<GameObject>();
    public RACER_STATE racerStateInRun = RACER_STATE.NOPROPS;
    /// <summary>
    /// Indexes into Global.SKYBOX_COLOR; SetSkyBoxColor blends from current to next and then picks
    /// a new random next.
    /// </summary>
    private int current = 1;
    private int next = 2;

	/// <summary>
	/// Remaining seconds of the magnet and invisibility effects; FixedUpdate counts them down, and
	/// any negative value means the effect is off.
	/// </summary>
	private float magnetTime = -1;
	private float hidingTime = -1;

    private delegate void Callback();
    private static Game _instance;
    /// <summary>
    /// Looks the component up lazily when nothing is cached; FirstStart assigns it directly and
    /// OnDestroy clears it.
    /// </summary>
    public static Game Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Game)) as Game;
            }
            return _instance;
        }
    }
    #region Shader
    private Shader alphaColor_shader;
    private static Shader solid_shader;
    private static Shader alpha_shader;
    //mycar  solidShader material
    private static readonly List<Material> mycar_solidShader_materials = new List<Material>();
    private static readonly List<Material> mycar_alphaShader_materials = new List<Material>();
    #endregion

    private static int selectCar;
    public static float maxSpeed = 0;
    private float last_sense_time = 0;
    
    /// <summary>
    /// The last three smoothed tilt readings, newest first, used for a four-sample moving average.
    /// </summary>
    private float pre0SenseX = 0;
    private float pre1SenseX = 0;
    private float pre2SenseX = 0;
    private static GameUI ui = null;//设置了null，明确所有权，该对象是从GameUI实例化
    private static GameScene scene = null;
    public static Sight sight = null;
    private PoliceCar policeCar;
    public static bool Test = true;
    private bool isNpcMotoAnimationPlayOver = false;
    private float addForceTimer = 0;
    private float skyBoxTimer = 0;

    /// <summary>
    /// Update resets CombosTimes to 1 every COMBOS_TIME seconds of running; ScoreCap and CoinCap
    /// add a bonus for each combo above 1.
    /// </summary>
    private static float _combosTimer = 0;
    private static int _combosTimes = 1;

    /// <summary>
    /// InitGame rebuilds this list with one false entry per achievement at the start of every run.
    /// </summary>
    private static List<bool> hasShowedAchieSignList = new List<bool>();


    private UILabel scoreNum;
    private GameObject bombTemp;

    private bool isFirstStartGame = true;
    /// <summary>
    /// Guards ShowSpeedLine, so the particle object is only switched when the wanted state differs
    /// from the current one.
    /// </summary>
    private static bool isShowSpeedLine = false;
    private static bool isShowGas = false;
    /// <summary>
    /// Handles player input for one running frame: it turns tilt into a smoothed lateral move and a
    /// turn pose, turns touches into a speed state, warns and crashes near the banks, and then
    /// changes forward speed by the speed state.
    /// </summary>
    void UpdateMyCarByGravitySense()
    {
        float dir_X = 0;
        // Tilt along the device's y axis, sign flipped and scaled by the stored sensor sensitivity
        // and then by the screen factor.
        dir_X = -Input.acceleration.y * LocalDB._gravitySensor;
        dir_X = AdujustGravitySensor(dir_X);

        // Averages the new reading with the three before it; with history 0, 0, 0 and a new
        // reading of 4 the result is 1, which then becomes the newest history entry.
        dir_X = (pre0SenseX + pre1SenseX+ pre2SenseX + dir_X) / 4;
        pre2SenseX = pre1SenseX;
        pre1SenseX = pre0SenseX;
        pre0SenseX = dir_X;
        bool hasFinger = false;
        // Any touch that has not ended or been cancelled counts as holding the screen and requests
        // acceleration.
        foreach (Touch t in Input.touches)
        {
            if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
            {
                curSpeedState = SPEED_STATE.SPEED_UP;
                hasFinger = true;
                if (!isShowSpeedLine)
                {
                    ShowSpeedLine();
                }
            }

        }
        //没有接触屏幕，并且当前速度状态不是刹车

        if (!hasFinger && curSpeedState != SPEED_STATE.BRAKE)
        {
            //速度大于初始设定值的4以上也减速
          
            if (moveSpeed.z - Global.START_CAR_SPEED.z < 4)
            {
                // After release, a boat within 4 units of the start speed goes straight to NORMAL;
                // a faster one eases down through SLOW_DOWN.
                curSpeedState = SPEED_STATE.NORMAL;
            }
            else
            {
                curSpeedState = SPEED_STATE.SLOW_DOWN;
            }
            if (isShowSpeedLine)
            {
                ShowSpeedLine(false);
            }
        }
       
        // The pause check comes after touch handling, so the speed state and speed line still
        // follow fingers while paused, but steering and speed do not change.
        if (Global.m_gamePause)
        {
            return;
        }
        if (Mathf.Abs(dir_X) >=0.1f && last_sense_time != 0 && Time.time - last_sense_time <= 0.1f)
        {
            if (Mathf.Abs(dir_X - pre0SenseX) >= 5)
            {
                last_sense_time = Time.time;
                pre0SenseX = dir_X;
            }
        }
        float d = dir_X;
        // The turn angle grows with the square of the tilt and keeps its sign, so a tilt of 2
        // gives 4 times the sensitivity; the next line clamps it to plus or minus
        // MAX_CAR_TURN_ANGLE.
        float angleZ = d>0 ? d*d*Global.MYMOTO_TURN_ANGLE_Z_SENCITIVITY:d*d*-Global.MYMOTO_TURN_ANGLE_Z_SENCITIVITY;
        angleZ = angleZ >= Global.MAX_CAR_TURN_ANGLE ? Global.MAX_CAR_TURN_ANGLE : angleZ <= -Global.MAX_CAR_TURN_ANGLE ? -Global.MAX_CAR_TURN_ANGLE : angleZ;

        float angleY = d>0 ? d*d*Global.MYMOTO_TURN_ANGLE_Y_SENCITIVITY:d*d*-Global.MYMOTO_TURN_ANGLE_Y_SENCITIVITY;
        angleY = angleY >= Global.MAX_CAR_TURN_ANGLE ? Global.MAX_CAR_TURN_ANGLE : angleY <= -Global.MAX_CAR_TURN_ANGLE ? -Global.MAX_CAR_TURN_ANGLE : angleY;

        // The x rotation stays as loaded; only yaw and roll follow the tilt.
        mycar_transform.eulerAngles = new Vector3(mycar_initEulerAngle.x, angleY, angleZ);
        
        // The sideways step is dir_X times |dir_X| to the power 0.2 and is not scaled by
        // deltaTime: a reading of 1 moves 1 unit per frame and a reading of 32 moves 64.
        mycar_transform.position += new Vector3(dir_X * Mathf.Pow(Mathf.Abs(dir_X),0.2f), 0, 0);
        last_sense_time = Time.time;
        pre0SenseX = dir_X;
        Vector3 pos = mycar_transform.position;
        // Distance from the boat to the nearer bank; if it is 0.4 at or under the warning line,
        // the warning overlay is shown at 1.2 - 0.2 = 1.0.
        float dis = Global.ROAD_HALF_SIZE - (pos.x>0?pos.x:-pos.x);
        if (dis <= Global.WARNNING_LINE)
        {
            ui.ShowBlood(1.2f - dis/2);
            // Reaching or passing the bank counts as a crash; the state setter takes a life and
            // the rest of this method is skipped.
            if (dis <= 0)
            {
                state = ST_AFTER_COLLIDE;
                speed_after_collide = 0.5f;
                return;
            }
        }
        else
        {
            ui.ShowBlood(0);
        }
		
		// Speed changes go through the moveSpeed setter, which clamps to 0..maxSpeed and updates
		// the UI and score multiplier; the SPEED_UP branch at the limit writes _moveSpeed.z
		// directly.
		switch (_curSpeedState) {
		case SPEED_STATE.NORMAL:
				// Every branch here assigns START_CAR_SPEED, so NORMAL holds the start speed
				// whatever the speed was.
				if ((_moveSpeed.z) < (Global.START_CAR_SPEED.z - _moveAcc.z * (Time.deltaTime * 5))) {
						moveSpeed=Global.START_CAR_SPEED;
				} else if (_moveSpeed.z > (Global.START_CAR_SPEED.z + _moveAcc.z * (Time.deltaTime * 5))) {
						moveSpeed=Global.START_CAR_SPEED;
				} else {
					moveSpeed=Global.START_CAR_SPEED;
				}
				break;
		case SPEED_STATE.SPEED_UP:
				if (_moveSpeed.z >= maxSpeed) {
						_moveSpeed.z = maxSpeed;
				} else {
						// Acceleration is applied per second through deltaTime; the setter stops
						// it at maxSpeed.
						moveSpeed=_moveSpeed + _moveAcc * (Time.deltaTime);
				}
				break;
		case SPEED_STATE.SLOW_DOWN:
				// Deceleration ends and the state returns to NORMAL once speed reaches the start
				// speed.
				if (_moveSpeed.z <= Global.START_CAR_SPEED.z) {
						moveSpeed=Global.START_CAR_SPEED;
						curSpeedState =  SPEED_STATE.NORMAL;
				} else {
						moveSpeed=_moveSpeed - _moveAcc * (Time.deltaTime);
				}
				break;
		case SPEED_STATE.BRAKE:
				// Braking stops decelerating at 30% of the start speed; above 150 it removes five
				// times the acceleration per second, otherwise three times.
				if ((_moveSpeed.z) > (Global.START_CAR_SPEED.z * 0.3f)) {
						if (_moveSpeed.z > 150) {
							moveSpeed=_moveSpeed - _moveAcc * (Time.deltaTime * 5);
						} else {
							moveSpeed=_moveSpeed - _moveAcc * (Time.deltaTime * 3);
						}
				}
				break;
		}
    }
    /// <summary>
    /// Scales a sensor reading by the mean of the screen-to-reference ratios for height and width;
    /// a screen the same size as the reference gives a factor of 1.
    /// </summary>
    float AdujustGravitySensor(float src)
    {
        int screen_h = Screen.height;
        int screen_w = Screen.width;
        float screen_rate = (screen_h/Global.SRC_HEIGHT + screen_w/Global.SRC_WIDTH)/2;
        return src * screen_rate;
    }
    /// <summary>
    /// Tests only x and y against a box of the given size centred on center; z is ignored and
    /// points on the edges count as inside.
    /// </summary>
    private bool contains(Vector3 point, Vector3 center, Vector3 size)
    {
        if (point.x < center.x - size.x / 2 ||
            point.x > center.x + size.x / 2 ||
            point.y < center.y - size.y / 2 ||
            point.y > center.y + size.y / 2) return false;
        return true;
    }

    /// <summary>
    /// Unity returns the fixed step from Time.deltaTime inside FixedUpdate, so runTime adds physics
    /// time; each effect's UI is hidden on the step where its timer first drops below zero.
    /// </summary>
    void FixedUpdate()
    {
        LocalDB.runTime += Time.deltaTime;
		if (magnetTime > 0) {
			magnetTime -= Time.fixedDeltaTime;
			if (magnetTime < 0)
			{
				ui.HideMagnet();
			}
		}

		if (hidingTime > 0) {
			hidingTime -= Time.fixedDeltaTime;
			if (hidingTime < 0)
			{
				ui.HideHiding();
			}
		}
    }

    /// <summary>
    /// Called from ST_RESET once the camera has caught up with the boat; it clears NPC boats and
    /// road items, puts the boat back on its lane and rotation with no velocity, and restarts the
    /// drive-in through ST_START.
    /// </summary>
    public void Reset()
    {
        Global.m_gamePause = false;
        curSpeedState =  SPEED_STATE.NORMAL;
        ui.Reset(false);
        Car.ClearActiveCars();
        scene.ClearRoadItem();

        mycar_transform.position = new Vector3(mycar_initialPos.x, mycar_initialPos.y, mycar_transform.position.z);
        mycar_transform.rotation = mycar_initRotation;
        mycar_rigidbody.angularVelocity = Vector3.zero;
        mycar_rigidbody.velocity = Vector3.zero;
        state = ST_START;
    }

    /// <summary>
    /// Escape is read even while the scene is missing, but only a running, unpaused game turns it
    /// into a pause notification.
    /// </summary>
    void Update()
    {
        // Escape opens the menu only during ST_RUN.
        if (Global.m_gamePause == false && Input.GetKeyDown(KeyCode.Escape))
        {
            if (_curState == ST_RUN)
            {
                Facade.Instance.SendNotification(NotificationHelper.SHOW_PAUSE);
            }
        }
        // Nothing state-driven runs before FirstStart has set scene or while paused.
        if (scene == null || Global.m_gamePause == true) return;
        scene.UpdateItems();
  
		switch (_curState) {
				case ST_RUN:
						// The combo count falls back to 1 after each COMBOS_TIME window of
						// running.
						if (_combosTimer < Global.COMBOS_TIME) {
								_combosTimer += Time.deltaTime;
						} else {
								CombosTimes = 1;
								_combosTimer = 0;
						}
						// Order matters: NPC boats move first, then steering, which may switch to
						// ST_AFTER_COLLIDE, then the NPC hit test, which is skipped once that
						// state is set; the rest of this case still runs for the frame.
						UpdateCar ();
						UpdateMyCarByGravitySense ();
                        UpdateDetectCollisionWithCars();
						float time = Time.realtimeSinceStartup;

						// Item generation and time run every 0.5 s of real time rather than every
						// frame; distance and score grow by each frame's travel.
						if (time - updatetime >= 0.5f) {

								scene.GenerateAllItems ();
								UpdateTime ();
								updatetime = time;
						} 
						UpdateScore ();
				
						// Forward motion goes through the rigidbody, so the physics engine records
						// the move.
						mycar_rigidbody.MovePosition (mycar_rigidbody.position + _moveSpeed * Time.deltaTime);
						// The camera's x eases toward the boat while its z is locked to the boat's
						// z plus the fixed offset.
						ReviseCameraX (mycar_transform.position);
						camera_move.z = mycar_transform.position.z;
							camera_transform.position = camera_move + camera_initOffset;

						DetectCollisionWithItems ();
						scene.UpdateGround ();

						break;

				// Lasts one frame: it slows and steps the boat once, then moves to ST_OVER or
				// ST_RESET depending on the life already taken by the state setter.
				case ST_AFTER_COLLIDE:
						if (isShowSpeedLine) {
								ShowSpeedLine (false);
						}
						mycar_water.active = false;
						_moveSpeed.z -= speed_after_collide;
						// The boat keeps moving only while it is less than 50 units ahead of the
						// camera.
						if (mycar_transform.position.z < camera_transform.position.z + 50) {
								mycar_transform.position += _moveSpeed * Time.deltaTime;
						}
                        UpdateCar();
						camera_move.z = mycar_transform.position.z;
						camera_transform.position = camera_move + camera_initOffset;
						scene.UpdateGround ();
                        _moveSpeed.z = 0;
                        if(carLife <= 0)
                        {
                            state = ST_OVER;
                        }
                        else{
						    state = ST_RESET;
                        }
						break;

				// Drive-in: the run begins once the boat reaches the camera's z plus the starting
				// camera distance, which is where the follow camera expects it.
				case ST_START:
						if (mycar_transform.position.z >= (camera_transform.position.z - camera_initOffset.z)) {
                                state = ST_RUN;
						} else {
								ShowMyCar ();
                                scene.GenerateAllItems ();
                                UpdateTime ();
                                UpdateScore ();
                                UpdateCar();
						}
						break;
                // Uses the same drive-in test as ST_START, then starts endless bobbing on the hull
                // and wake and moves to ST_DEMO.
                case ST_COUNTDOWN:
                        if (mycar_transform.position.z >= (camera_transform.position.z - camera_initOffset.z))
                        {
							GoTweenConfig config = new GoTweenConfig();
							// Iterations of -1 with PingPong make the tween repeat back and forth
							// without end; the 0.4 is a y offset relative to the current local
							// position.
							config.setIterations(-1, GoLoopType.PingPong);
							config.vector3YProp("localPosition",0.4f,false);
							Go.to(mycar_transform.Find ("Boat"),0.5f,config);
							
							GoTweenConfig waterconfig = new GoTweenConfig();
							waterconfig.setIterations(-1, GoLoopType.PingPong);
							waterconfig.vector3YProp("localPosition",0.5f,false);
							Go.to(mycar_transform.Find ("water"),0.5f,waterconfig);
                            state = ST_DEMO;
                        }
                        else
                        {
                            ShowMyCar();
                        }
                        break;
			// Lasts one frame and writes _curState directly, so no state-setter side effects run.
			case ST_ROTATE_CAMERA:_curState = ST_ROTATE_CAMERA_ANGLE;
				break;
			// Measures the camera offset again from wherever the camera now is, then WaitTouchToGo
			// moves on to ST_READYTORIDE, so this case also runs only once.
			case ST_ROTATE_CAMERA_ANGLE:
				camera_initialPos=camera_transform.position;
				camera_car_init_distance = mycar_initialPos.z - camera_initialPos.z;//记录相机距离
				camera_initOffset = new Vector3(camera_initialPos.x , camera_initialPos.y , -camera_car_init_distance);
				camera_move = Vector3.zero;
				WaitTouchToGo();
				break;
			case ST_READYTORIDE:
				// The first click or tap starts the run, starts the bobbing tweens and tells
				// listeners the start touch happened.
				if(Input.GetMouseButtonDown(0))
				{
					state = ST_RUN;
					GoTweenConfig rideConfig = new GoTweenConfig();
					rideConfig.setIterations(-1, GoLoopType.PingPong);
					rideConfig.vector3YProp("localPosition",0.4f,false);
					Go.to(mycar_transform.Find ("Boat"),0.5f,rideConfig);
					
					GoTweenConfig rideWaterConfig = new GoTweenConfig();
					rideWaterConfig.setIterations(-1, GoLoopType.PingPong);
					rideWaterConfig.vector3YProp("localPosition",0.5f,false);
					Go.to(mycar_transform.Find ("water"),0.5f,rideWaterConfig);
					Facade.Instance.SendNotification(NotificationHelper.TOUCH_TO_GO_ON_TOUCH);
				}
				break;
            case ST_RIDEON_ANIMATION:
                   
                break;
				case ST_READYTOGO_ANIMATION:
                	
				break;
            // The boat cruises at start speed with the camera following; items, NPC boats,
            // collisions and score are not updated here.
            case ST_DEMO:
                mycar_transform.position += _moveSpeed *  Time.deltaTime;
                camera_move.z = mycar_transform.position.z;
                camera_transform.position = camera_move + camera_initOffset;
                scene.UpdateGround();
                break;
            case ST_RESET:

				// The camera glides forward at the boat's speed and toward its starting x until it
				// reaches or passes the boat's z, and then the boat is reset.
				if (mycar_transform.position.z <= camera_transform.position.z) {
						Reset ();
				} else {
						ReviseCameraX (camera_initialPos);
						camera_move.y = camera_initialPos.y;
						camera_move.z = camera_transform.position.z + _moveSpeed.z * Time.deltaTime;
						camera_transform.position = camera_move;
						UpdateCar ();
						scene.UpdateGround ();
				}
                break;
		}
    }

    #region property of car life
    //关联UI life,避免重复set
    public int carLife
    {
        // Lives are stored in the UI, which keeps the display and the value in one place.
        get {
            return ui.life;
        }
        set {
            // Clamped to 0..CAR_LIFE of the chosen boat: with a maximum of 3, adding a life at 3
            // leaves 3, and going below 0 gives 0.
            value = value > Global.CAR_LIFE[selectCar] ? Global.CAR_LIFE[selectCar] : value < 0 ? 0 : value;
            ui.life = value;
        }
    }
    #endregion

    public void ChangeSoundVolume()
    {
    }

    /// <summary>
    /// Speed rises by 10 each frame up to the start speed, and the boat moves 1.4 times as fast as
    /// the camera, so it gains on the camera until the drive-in test in Update passes.
    /// </summary>
    private void ShowMyCar()
    {
		if (_moveSpeed.z < Global.START_CAR_SPEED.z) {
			_moveSpeed.z += 10;
		}
        mycar_transform.position += _moveSpeed * 1.4f * Time.deltaTime;
        ReviseCameraX(camera_initialPos);
        camera_move.y = camera_initialPos.y;
        camera_move.z += _moveSpeed.z*Time.deltaTime;
        camera_transform.position = camera_move;
        scene.UpdateGround();
    }

    private void ShowRideOnAnimation()
    {
	}
	
    /// <summary>
    /// Moves camera_move.x at most 0.06 per call toward pos.x and snaps when closer: from 1.0
    /// toward 0.5 gives 0.94, and from 0.52 gives 0.5.
    /// </summary>
    private void ReviseCameraX(Vector3 pos)
    {
        float offset_x = camera_move.x - pos.x;
        if (offset_x > 0.06f)
        {
            camera_move.x -= 0.06f;
        }
        else if (offset_x < -0.06f)
        {
            camera_move.x += 0.06f;
        }
        else
        {
            camera_move.x = pos.x;
        }
    }

    /// <summary>
    /// Elapsed run time in milliseconds since StartGame recorded game_start_time.
    /// </summary>
    public void UpdateTime()
    {
        ui.time = (int)((Time.time - game_start_time) * 1000);
    }
	/// <summary>
	/// Making the body kinematic stops physics from pushing it; all recorded boat materials switch
	/// to the tinted blend shader at roughly one-fifth opacity.
	/// </summary>
	public void SetCarHiding()
	{
		if (mycar_rigidbody != null)
		{
			mycar_rigidbody.isKinematic = true;
		}
		foreach(Material m in mycar_solidShader_materials)
		{
			m.shader = alphaColor_shader;
			m.SetColor("_TintColor", new Color(1f,1f,1f,0.21176471f));
		}
		foreach (Material m in mycar_alphaShader_materials)
		{
			m.shader = alphaColor_shader;
			m.SetColor("_TintColor", new Color(1f,1f,1f,0.21176471f));
		}
	}

	/// <summary>
	/// Returns the body to physics with no leftover velocity and puts back each material's original
	/// shader; OnDestroy, LoadMyCar and StartCountDown call it too.
	/// </summary>
	public void SetCarUnHiding()
	{
		if (mycar_rigidbody != null)
		{
			mycar_rigidbody.isKinematic = false;
			mycar_rigidbody.velocity = Vector3.zero;
			mycar_rigidbody.angularVelocity = Vector3.zero;
		}


		foreach(Material m in mycar_solidShader_materials)
		{
			m.shader = solid_shader;
		}
		foreach (Material m in mycar_alphaShader_materials)
		{
			m.shader = alpha_shader;
		}
	}
	
	/// <summary>
	/// The item is deactivated rather than disposed; the caller relies on this removal from
	/// list_items.
	/// </summary>
	private static void GetCoin(Item item, bool destroyFlag = true)
	{
			// Plays the coin effect at the coin's position, with 5 passed to the effect call.
			Effects.Show(Effects.COIN,
						 item.transform.position,
						 5);
			item.SetActiveRecursively(false, true);//must dispose！
			// Removal here is why coins skip the disposal branch in DetectCollisionWithItems.
			scene.list_items.Remove (item);
	}

    /// <summary>
    /// Runs once per running frame: with the magnet on, coins within COIN_MOVE_DISTANCE start
    /// flying to the boat, then the item list is scanned for a pickup and for items the camera has
    /// passed.
    /// </summary>
    public void DetectCollisionWithItems()
    {

        if (scene.list_items.Count == 0) return;
		if(Global.isShowMagnet)
		{
			List<Item> items = scene.GetItem (Item.TYPE_COIN);
			Vector3 mypostion = mycar_transform.position;
			
			
			foreach (Item i in items) {
				if(!i.isMoving && Vector3.Distance(mypostion, i.transform.position) < Global.COIN_MOVE_DISTANCE)
				{
					i.MoveTo(mycar_transform);
				}
			}
		}
        // Walks the list backwards so removing the current item does not shift items not yet
        // visited.
        for (int i = scene.list_items.Count - 1; i >= 0; i--)
        {
			
            Item temp = scene.list_items[i];
			if(temp == null)
			{
				continue ;
			}
            // Pickup uses the boat collider's world bounds rather than a physics contact.
            if (temp.HitTest(mycar_collider.bounds))
            {
				switch(temp.Type)
				{
					case(Item.TYPE_COIN):
						if (!LocalDB.soundOff)
						{
							SoundManager.PlaySound(6);
						}
						GetCoin(temp);
						break;
					case(Item.TYPE_MAGNET):
						if (!LocalDB.soundOff)
						{
							SoundManager.PlaySound(3);
						}
						// Picking up another magnet restarts the full duration; FixedUpdate hides
						// the icon when the time runs out.
						magnetTime = Global.MAGNET_LAST_TIME;
						ui.ShowManget();
					break;
					case(Item.TYPE_HIDING):
						if (!LocalDB.soundOff)
						{
							SoundManager.PlaySound(3);
						}
						hidingTime = Global.HIDING_LAST_TIME;
						SetCarHiding();
						ui.ShowHiding();
						break;
				case(Item.TYPE_LIFE):
					if (!LocalDB.soundOff)
					{
						SoundManager.PlaySound(3);
					}
					// Goes through the clamping setter, so a life picked up at the maximum is
					// lost.
					carLife ++;
					break;
				}
				// Coins were already removed in GetCoin; every other pickup is disposed and
				// removed here.
				if(temp.Type != Item.TYPE_COIN)
				{
					temp.Dispose();
					scene.list_items.Remove(temp);
				}
                // Only one pickup is handled per frame; items earlier in the list are checked on
                // later frames.
                break;
            }
            // Items whose z is at or behind the camera's z plus half of the magnitude of the
            // starting camera z are removed as passed.
            if (temp.transform.position.z <= camera_transform.position.z+Mathf.Abs(camera_initialPos.z)/2)
            {
                temp.Dispose();
                scene.list_items.Remove(temp);
            }

        }
    }

    /// <summary>
    /// Switches every solid or alpha-blend material under the transform to the tint shader in
    /// opaque black; Renderer.materials returns per-renderer copies, so shared assets are not
    /// touched.
    /// </summary>
    public void SetCarColor(Transform carTransform)
    {
        Renderer[] rs = carTransform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rs)
        {
            foreach (Material m in r.materials)
            {
                if (m.shader.name == alpha_shader.name)
                {
                    m.shader = alphaColor_shader;
                    m.SetColor("_TintColor", new Color(0, 0, 0, 1));
                }
                else if (m.shader.name == solid_shader.name)
                {
                    m.shader = alphaColor_shader;
                    m.SetColor("_TintColor", new Color(0, 0, 0, 1));
                }
            }
        }
    }

    /// <summary>
    /// Blends linearly over SKYBOX_COLOR_CHANGE_TIME: with a time of 10 and a timer of 2.5 the tint
    /// is 25% next and 75% current; when the timer passes the limit, next becomes current and a new
    /// random next is chosen.
    /// </summary>
    public void SetSkyBoxColor()
    {
        if (skyBoxTimer > Global.SKYBOX_COLOR_CHANGE_TIME)
        {
            skyBoxTimer = 0;
            current = next;
            next = UnityEngine.Random.Range(0, Global.SKYBOX_COLOR.Count);
        }
        else
        {
            skyBoxTimer += Time.deltaTime;
            Color tempColor = (skyBoxTimer * Global.SKYBOX_COLOR[next] + (Global.SKYBOX_COLOR_CHANGE_TIME - skyBoxTimer) * Global.SKYBOX_COLOR[current]) / Global.SKYBOX_COLOR_CHANGE_TIME;
            skyBoxMaterialUp.SetColor("_TintColor", tempColor);
            skyBoxMaterialDown.SetColor("_TintColor", tempColor);
        }
    }
    /// <summary>
    /// Puts the solid shader on every material under the transform except on the object named
    /// SightGreen.
    /// </summary>
    public static void SetCarRecover(Transform carTransform)
    {
        Renderer[] rs = carTransform.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rs)
        {
            if (r.transform.name.Equals("SightGreen"))
            {
                continue;
            }
            foreach (Material m in r.materials)
            {
                m.shader = solid_shader;
            }
        }
    }

	private void UpdateDetectCollisionWithCars() {
		// Invisibility skips boat collisions entirely, and a crash into the bank this frame has
		// already cost its life.
		if (Global.isShowHiding || _curState == ST_AFTER_COLLIDE) {
			return ;
		}
        // A hit sends the state setter a crash, which plays the crash sound, halves speed and
        // takes a life.
        if (Car.HitTestWithActiveCars(mycar_collider)) {
			state=ST_AFTER_COLLIDE;
		}
	}

    private void UpdateScore()
    {
        // Each frame adds its forward travel to the run's and the stored totals, and score grows
        // by that travel times the current multiplier.
        float distance = Time.deltaTime * _moveSpeed.z;
        Global.m_distance += distance;
        LocalDB.runDistance += distance;
        // The NPC limit rises by one per 1000 units of distance up to the maximum: with a minimum
        // of 3, a distance of 2500 gives 5.
        Global.maxNpcCarNum = Global.MIN_NPCCAR_ON_SCENE + (int)(Global.m_distance / 1000);
        Global.maxNpcCarNum = Global.maxNpcCarNum > Global.MAX_NPCCAR_ON_SCENE ? Global.MAX_NPCCAR_ON_SCENE : Global.maxNpcCarNum;
        Global.m_score += Global.m_scoreMultiFactor * distance;
        ui.setScore((int) Global.m_score);
        ui.setDistance((int) Global.m_distance);
    }

	private void UpdateCar(){
		// NPC boats are updated against the camera's z minus the starting camera distance; new
		// ones are generated on every tenth frame.
		Car.UpdateActiveCars(camera_transform.position.z-camera_car_init_distance);
		if (Time.frameCount % 10 == 0) {
						NpcCar.GenerateNpcCars ();
				}
		policeCar.Active();
	}


    /// <summary>
    /// Returns the point the main camera's ray under the pointer hits within 10000 units, or
    /// Vector3.zero on a miss.
    /// </summary>
    public Vector3 GetPhyWorldPoint()
    {
        Vector3 p = Vector3.zero;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, 10000))
        {
            p = hit.point;
        }
        return p;
    }

    /// <summary>
    /// Tests only x and z, so height is ignored; points on the edges count as inside.
    /// </summary>
    public bool IsPointInBounds(Bounds _bounds, Vector3 _point)
    {
        bool inBounds = false;
        Vector3 min = _bounds.min;
        Vector3 max = _bounds.max;
        if (_point.x >= min.x && _point.x <= max.x && _point.z >= min.z && _point.z <= max.z)
        {
            inBounds = true;
        }
        return inBounds;
    }

    private Vector3 GetScreenPoint(Vector3 worldPoint)
    {
        return Camera.main.WorldToScreenPoint(worldPoint);
    }
    /// <summary>
    /// 前进速度
    /// </summary>
    public static Vector3 moveSpeed
    {
        // Shared by every instance because the backing field is static.
        get { return _moveSpeed; }
        set
        {
            // A new value whose z is about equal to the current z is dropped whole, x and y
            // included.
            if (Mathf.Approximately(_moveSpeed.z, value.z))
            {
                return;
            }

			// Clamps forward speed to 0..maxSpeed before storing it.
			value.z = value.z > maxSpeed?maxSpeed:value.z < 0 ?0:value.z;
            _moveSpeed = value;
            float speed = _moveSpeed.z;

            ui.speed = speed;

            float staticSpeed = Global.START_CAR_SPEED.z;
            // Above the start speed the multiplier is the whole number of score steps gained, at
            // least 1, plus the boat's score rank minus 1: 25 over the start with a step of 10
            // gives 2, and rank 2 makes it 3.
            if (speed > staticSpeed)
            {
                int multi = (int)((speed - staticSpeed) / Global.SCORE_MULTI_STEP[selectCar]);
				if(multi < 1)
				{
					multi = 1;
				}
				multi+=(Global.CAR_SCORE_RANK[selectCar]-1);
                if (multi != Global.m_scoreMultiFactor)
                {
                    Global.m_scoreMultiFactor = multi;
                    ui.updateScoreTimes(multi);
                }
            }
        }
    }
	
	/// <summary>
	/// A zero or negative z is taken as unset and replaced by the chosen boat's acceleration.
	/// </summary>
	public Vector3 moveAcc
	{
		get {
				if (_moveAcc.z <= 0) {
						_moveAcc = Global.CAR_ACCS[selectCar];
				}
				return _moveAcc;
		}
		set {
				_moveAcc = value;	
		}
	}
	
	/// <summary>
	/// Cuts the speed line and engine sound at once; UpdateMyCarByGravitySense then slows the boat
	/// toward 30% of the start speed.
	/// </summary>
	public void Brake()
	{
			curSpeedState = SPEED_STATE.BRAKE;
			ShowSpeedLine(false);
			SoundManager.StopSound(4);
	}
	
	public void ResetSpeed()
	{
			curSpeedState = SPEED_STATE.NORMAL;
			ShowSpeedLine(false);
	}
	
	/// <summary>
	/// Repeated writes of the same value do nothing, so the engine sound only starts or stops on a
	/// real change.
	/// </summary>
	public SPEED_STATE curSpeedState
	{
		get {return _curSpeedState;}
		set {
			if (_curSpeedState == value)
			{
				return ;
			}
			_curSpeedState = value;
			if (!LocalDB.soundOff)
            {
				if(value == SPEED_STATE.SPEED_UP)
				{
					// Sound 4 loops while accelerating, and any other state stops it.
					SoundManager.PlaySound(4,LocalDB.soundVolume, true);
				}else
				{
					SoundManager.StopSound(4);
				}
            }
		}
	}
    /// <summary>
    /// Run by InvokeRepeating from FirstStart, first after 50 seconds and then every 30.
    /// </summary>
    void GC()
    {
        SafeObjPool<GameObject>.GC();
    }

    private void ShowCarGas(bool value = true)
    {
        // Each exhaust child is switched only if it exists under the boat.
        Transform s1 = mycar_transform.Find("gas1");
        if (s1)
        {
            s1.gameObject.active=value;
        }
        s1 = mycar_transform.Find("gas2");
        if (s1)
        {
            s1.gameObject.active = value;
        }
        isShowGas = value;
    }

    private void ShowPickingUpPropsAnimation(bool value = true)
    {
        
    }

    public void ShowAttackingAnimation()
    {

    }
    //浮动金币显示
    public void PlayAddCoinAnimation()
    {
        // Adds the coin value at this moment, combo bonus included.
        goldThisTime += CoinCap;
        score.gameObject.SetActiveRecursively(true);

        if (scoreNum == null)
        {
            // Looked up once and then reused.
            scoreNum = score.Find("Number").GetComponent<UILabel>();
        }
        scoreNum.text = CoinCap.ToString();

        // The floating label starts at the boat's screen position.
        ui.PlayAddCoinAnimation(score, mainCamera.WorldToScreenPoint(mycar_transform.position));
    }

    /// <summary>
    /// Spins the current prop for 0.6 s with a bounce, then puts its pose back and fires the first
    /// bomb effect; a second 0.3 s tween starts after a 0.3 s delay, returns that bomb to bombList
    /// at its start and sets the animation-over flag at its end.
    /// </summary>
    public void ShowPropThrowAnimation()
    {
        GameObject prop=null;
        propsMap.TryGetValue(Global.propsType, out prop);
        Transform propTrans = prop.transform;

        Vector3 p0 = propTrans.localPosition;
        Quaternion r0 = propTrans.localRotation;

        GoTweenConfig config = new GoTweenConfig();
        config.setEaseType(GoEaseType.BounceOut);
        config.localRotation(new Vector3(prop.transform.localEulerAngles.x + 360, prop.transform.localEulerAngles.y + 360, prop.transform.localEulerAngles.z + 360));
        config.onComplete((ob) =>
        {
            propTrans.localPosition = p0;
            propTrans.localRotation = r0;

            if (bombList.Count != 0)
            {
                bombTemp = bombList[0];
                bombList.RemoveAt(0);
                // The fired bomb is parked in removedBombList so InitGame can return it if a run
                // ends before it comes back.
                removedBombList.Add(bombTemp);
                ParticleEmitter em = bombTemp.GetComponent<ParticleEmitter>();
                em.ClearParticles();
                em.Emit();
            }
            GoTweenConfig config2 = new GoTweenConfig();
            config2.setDelay(0.3f); 
            config2.onStart((startTween) =>
            {
                if (bombTemp != null)
                {
                    if(!bombList.Contains(bombTemp))
                    {
                        removedBombList.Remove(bombTemp);
                        bombList.Add(bombTemp);
                    }
                    bombTemp = null;
                }
            });
            config2.onComplete((completeTween) =>
            {
                isNpcMotoAnimationPlayOver = true;
            });
            Go.to(propTrans, 0.3f, config2);
        });
        Go.to(propTrans, 0.6f, config);
    }

    public void ShowSpeedLine(bool value = true)
    {

        // Only a real change touches the particle object.
        if (isShowSpeedLine != value)
        {
            speedLine.gameObject.SetActiveRecursively(value);
            isShowSpeedLine = value;    
        }
    }

    void Awake()
    {
        // Caps the frame rate and shows the bottom overlay ad as soon as the component loads.
        Application.targetFrameRate = Global.FRAME_RATE;
        TaltetixFacade.Instance.ShowAd(AD_MODE.OVERLAY_MODE, AD_POS.BOTTOM);
    }
    
    void OnDestroy()
    {
        // Shaders are put back because hiding changed shared material assets, which would
        // otherwise stay translucent.
        SetCarUnHiding();
        _instance = null;
    }

    /// <summary>
    /// Rebuilds the player boat for the chosen index: the old one's materials are restored before
    /// it is destroyed, a new prefab is instantiated, and its start pose, the camera offset and the
    /// shader material lists are recorded.
    /// </summary>
    private void LoadMyCar()
    {
        SetCarUnHiding();//recovery shader
        if (mycar != null)
        {
            DestroyImmediate(mycar);
        }
        selectCar = LocalDB.selectCar;
       
		maxSpeed = Global.MAX_CAR_SPEED[selectCar];

        // The prefab is picked by index plus one, so boat 0 loads Boats/PlayerBoats/Boat1.
        GameObject inGameCar = Resources.Load("Boats/PlayerBoats/Boat"+(selectCar+1)) as GameObject;
        mycar = Instantiate(inGameCar) as GameObject;
        mycar.name = "MyMoto";
        mycar_transform = mycar.transform;
        mycar_collider = mycar.GetComponent<CapsuleCollider>();
        if (mycar_collider == null)
        {
            Debug.LogError("my car hadn't band BoXCollider");
        }
        mycar_rigidbody = mycar.GetComponent<Rigidbody>();
        if (mycar_rigidbody == null)
        {
            Debug.LogError("my car hadn't band Rigidbody");
        }
        mycar_water = mycar_transform.Find("water").gameObject;
        if (mycar_water == null)
        {
            Debug.LogError("mycar water hadn't band");
        }
        
        mycar_initialPos = mycar_transform.position;
        mycar_initEulerAngle = mycar_transform.eulerAngles;
        mycar_initRotation = mycar_transform.rotation;
        camera_initialPos = camera_transform.position;

        // With the boat at z 0 and the camera at z -10 the distance is 10 and the offset z is -10.
        camera_car_init_distance = mycar_initialPos.z - camera_initialPos.z;//记录相机距离
        camera_initOffset = new Vector3(camera_initialPos.x, camera_initialPos.y, -camera_car_init_distance);
        camera_move = Vector3.zero;

        //shader record
        mycar_solidShader_materials.Clear();
        mycar_alphaShader_materials.Clear();
        // Materials are gathered from the Boat child and its mesh renderers;
        // GetComponentsInChildren includes the Boat itself, so its materials can be listed twice,
        // which only repeats a shader assignment.
        Transform boat = mycar.transform.Find("Boat");
        if (boat.renderer != null)
        {
            foreach (Material m in boat.renderer.sharedMaterials)
            {
                if (m.shader.name == alpha_shader.name)
                {
                    mycar_alphaShader_materials.Add(m);
                }
                else if (m.shader.name == solid_shader.name)
                {
                    mycar_solidShader_materials.Add(m);
                }
            }
        }
        MeshRenderer[] mrs = boat.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in mrs)
        {
            foreach (Material m in mr.sharedMaterials)
            {
                if (m.shader.name == alpha_shader.name)
                {
                    mycar_alphaShader_materials.Add(m);
                }
                else if (m.shader.name == solid_shader.name)
                {
                    mycar_solidShader_materials.Add(m);
                }
            }
        }
    }
    /// <summary>
    /// 处理跑到结束后的退出
    /// </summary>
    public void InitGame()
    {
		// Order matters: the camera goes back to its start pose before LoadMyCar measures the
		// camera offset from it.
		camera_transform.position = camera_initialPos;
		camera_move = Vector3.zero;
        goldThisTime = 0;
        LoadMyCar();
        isNpcMotoAnimationPlayOver = false;
        isShowSpeedLine = false;
        isShowGas = false;

        ShowSpeedLine(false);
        curSpeedState = SPEED_STATE.NORMAL;
        ui.SetActiveRecursively(true);
        
		// Each run's score multiplier starts at the boat's score rank.
		Global.m_scoreMultiFactor = Global.CAR_SCORE_RANK[selectCar];
		ui.Reset(true);
        ui.StartGame();
        Global.m_gamePause = false;
        Global.maxNpcCarNum = Global.MIN_NPCCAR_ON_SCENE;
        Global.m_score = 0;
        Global.m_distance = 0;
        Global.propsType = -1;
        racerStateInRun = RACER_STATE.NOPROPS;
        hasShowedAchieSignList.Clear();
        for (int i = 0; i < Global.ACHIEVEMENT_NUMBER; i++)
        {
            hasShowedAchieSignList.Add(false);
        }
        scene.InitScene();
		
		_moveAcc = Global.CAR_ACCS[selectCar];
        
		// The boat starts the starting camera distance behind its loaded z: loaded at z 0 with the
		// camera at -10, it starts at -10 and drives in until it reaches 0.
		Vector3 mycar_pos = mycar_initialPos;
		mycar_pos.z = mycar_pos.z + camera_initOffset.z;
        mycar_transform.position = mycar_pos;

        // Bombs still out from a throw are returned before all bombs are shown again with emission
        // off.
        for (int i = removedBombList.Count - 1; i >= 0; i--)
        {
            bombList.Add(removedBombList[i]);
        }
        removedBombList.Clear();
        
        for (int i = bombList.Count - 1; i >= 0; i--)
        {
            bombList[i].SetActiveRecursively(true);
            bombList[i].GetComponent<ParticleEmitter>().emit = false;
        }
        // Starts with full lives, then moves to the countdown.
        carLife = Global.CAR_LIFE[selectCar];
        StartCountDown();
    }

    /// <summary>
    /// Must run once before the other setup calls, since it caches the camera, UI, scene and
    /// shaders that LoadMyCar and InitGame use, and then it starts the first run.
    /// </summary>
    public void FirstStart()
    {
        _instance = this;
        camera_transform = transform;
        mainCamera = transform.GetComponent<Camera>();
        speedLine = transform.Find("SpeedLine").GetComponent<ParticleEmitter>();
        rain = transform.Find("Rain").GetComponent<ParticleEmitter>();
        skyBoxMaterialUp = transform.Find("SkyBoxUp").GetComponent<MeshRenderer>().material;
        skyBoxMaterialDown = transform.Find("SkyBoxDown").GetComponent<MeshRenderer>().material;
        score = GameObject.Find("Score").transform;
        if (score == null) { Debug.LogError("hadn't set the coin score gameobject");}
        // Hides the Moto0 to MAIN_MOTO_NUM-1 scene objects that exist.
        for (int i = 0; i < Global.MAIN_MOTO_NUM; ++i)
        {
            GameObject moto = GameObject.Find("Moto" + i);
            if(moto!=null)
                moto.SetActiveRecursively(false);
        }
        
        camera_initialPos = camera_transform.position;
        ui = GameUI.instance;
        scene = GameScene.Instance;
        // Schedules the GC method by name.
        InvokeRepeating("GC", 50, 30);
        //shader init
        alphaColor_shader = Shader.Find("iPhone/AlphaBlend_Color");
        alpha_shader = Shader.Find("iPhone/AlphaBlend");
        solid_shader = Shader.Find("iPhone/SolidTexture");
        policeCar = new PoliceCar(GameScene.LoadGameObject(Global.POLICE_CAR).transform);
        InitGame();
    }
    
    /// <summary>
    /// Enters the drive-in at half start speed, clears any invisibility left over and tells
    /// listeners to show the start prompt.
    /// </summary>
    public void StartCountDown()
    {
        state = Game.ST_COUNTDOWN;
        SetCarUnHiding();
        Facade.Instance.SendNotification(NotificationHelper.TOUCH_TO_GO_IN);
    }
	
	/// <summary>
	/// Waits for the first touch in ST_READYTORIDE and shows the start prompt.
	/// </summary>
	public void WaitTouchToGo()
	{
		state = Game.ST_READYTORIDE;
		Facade.Instance.SendNotification (NotificationHelper.TOUCH_TO_GO_GAME_START);
		Debug.Log("show touc to go");
	}
	
	public void RotateCamera()
	{
		// The state becomes ST_ROTATE_CAMERA_ANGLE next frame, which measures the camera offset
		// again before waiting for the start touch.
		state= ST_ROTATE_CAMERA;
	}
	
    //重新开始以前玩过的游戏，显示的游戏
    public void RestartGame()
    {
        // NPC boats and the scene are torn down before InitGame builds a new run.
        Dispose();
        InitGame();
    }

    public void Dispose()
    {
        Car.ClearActiveCars();
        scene.DestroyGameScene();
    }

    public void StartGame()
    {
        // Marks the start time that UpdateTime measures from and resumes the music.
        state = Game.ST_RUN;
        game_start_time = Time.time;
        ui.StartGame();
        Facade.Instance.SendNotification(NotificationHelper.RESUME_MUSIC);
    }

    public void Resume()
    {
        Global.m_gamePause = false;
        ui.ResumeGame();
    }

    /// <summary>
    /// 隐藏道具
    /// </summary>
    public void HideProp()
    {
        // Hides the prop mapped to the current prop type if there is one.
        if (propsMap.ContainsKey(Global.propsType))
        {
            GameObject bomb = null;
            propsMap.TryGetValue(Global.propsType, out bomb);
            bomb.SetActiveRecursively(false);
        }
    }

    public void Pause()
    {
        Global.m_gamePause = true;
    }
    void OnApplicationFocus(bool value)
    {
        if (Global.m_gamePause == false && value == true)
        {
           
        }
    }
    
    public int state
    {
        get { return _curState; }
        set
        {
            // The switch applies the entry effects for the new state, and the value is stored
            // after it.
            switch (value)
            {
                case Game.ST_RUN:
                    camera_move = Vector3.zero;
                    break;
                case Game.ST_START:
                case Game.ST_COUNTDOWN:
					// Both the drive-in and the countdown begin at half the start speed.
					Global.m_gamePause = false;						
                    _moveSpeed = Global.START_CAR_SPEED * 0.5f;
                    break;
                case Game.ST_DEMO:
                    Global.m_gamePause = false;
                    _moveSpeed = Global.START_CAR_SPEED;
                    camera_move = Vector3.zero;
                    break;
                case Game.ST_OVER:
                    Global.m_gamePause = true;
                    curSpeedState =  SPEED_STATE.NORMAL;
                    _curState = -1;
                    ui.SetActiveRecursively(false);
                    Facade.Instance.SendNotification(NotificationHelper.SHOW_OVER);
                    break;
                case Game.ST_AFTER_COLLIDE:
                    if (!LocalDB.soundOff)
                    {
                        SoundManager.PlaySound(0);
                    }
                    speed_after_collide = 0.5f;
                    _moveSpeed = Global.START_CAR_SPEED * 0.5f;//moveSpeed.z不能用_moveSpeed
                    // One life per crash, since ST_AFTER_COLLIDE moves on after a single frame.
                    carLife--;
                    break;
				case Game.ST_RESET:
						Global.m_gamePause = false;
						// Speed during ST_RESET, which sets how fast the camera glides back to the
						// boat.
						_moveSpeed = Global.START_CAR_SPEED * 0.6f;
						mycar_water.active = true;
						break;
            }
            _curState = value;
        }
    }
    //获取道具给玩家带来的影响效果
    public int NitrogenTimeCap
    {
        // Rank points from the boat and its upgrades, times the time per rank, plus the base:
        // ranks 2 and 1 with 2 per rank and a base of 5 give 11.
        get {
            int index =LocalDB.selectCar;
            return (Global.CAR_NITROGEN_RANK[index] + LocalDB.getReinforcedNitrogenRank(index))
                    * Global.CAR_NITROGENTIME_CAP_PER_RANK
                    + Global.CAR_BASE_NITROGENTIME_CAP;
        }
    }
	public int ScoreCap
	{
		// With ranks 2 and 1, 100 per rank, a base of 500 and 3 combos: 3 * 100 + 500 + 100 = 900.
		get {
            int index = LocalDB.selectCar;
            // Score and coin values add combo bonuses: 50 per combo above 1 for score and 1 per
            // combo above 1 for coins.
            return (Global.CAR_SCORE_RANK[index] + LocalDB.getReinforcedScoreRank(index))
                    * Global.CAR_SCORE_CAP_PER_RANK
                    + Global.CAR_BASE_SCORE_CAP+(CombosTimes-1)*50;
		}
	}
	public int CoinCap
	{
		get {
				int index = LocalDB.selectCar;
                // With ranks 1 and 1, 2 per rank, a base of 5 and 3 combos: 2 * 2 + 5 + 2 = 11.
                return (Global.CAR_COIN_RANK[index] + LocalDB.getReinforcedCoinRank(index))
                        * Global.CAR_COIN_CAP_PER_RANK
                        + Global.CAR_BASE_COIN_CAP+(CombosTimes-1);
		}
	}
	
	public int CombosTimes
	{
	    get { return _combosTimes; }
	    set {
				
			// Writing the same value does nothing.
			if (_combosTimes == value) {
					return ;
			}
			_combosTimes = value;
		}
	}
    public void ShowBanner()
    {
        // Shows the bottom overlay ad again, as Awake does.
        TaltetixFacade.Instance.ShowAd(AD_MODE.OVERLAY_MODE, AD_POS.BOTTOM);
    }
}
