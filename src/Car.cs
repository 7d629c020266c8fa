/*
 * Base for NPC cars and motorcycles that share one static list of active vehicles. Construction
 * records each transform name's first rotation and height and restores them. It then registers the
 * car through SetActiveRecursively and, for listed types, starts an endless vertical ping-pong
 * tween. UpdateActiveCars is the per-tick driver: it moves each car forward along z, lets it
 * swerve in x to a lane bound when another car or an obstacle is ahead, and disposes and unlists
 * cars once they fall behind a z threshold. Static helpers swap speeds of overlapping cars, test a
 * collider against all cars, and pick the nearest motorcycle in a z window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Npc的车与摩托车的抽象基类
/// </summary>
public abstract class Car : DeObject
{
    /// <summary>
    /// ST_NORMAL drives straight and runs the dodge checks; the two turn values slide the car in x
    /// until it reaches Global.DUCK_BOUNDS[turnIdx].
    /// </summary>
    protected const byte ST_NORMAL = 0;
    public enum TURN_DIR
    {
        NORMAL = 0,
        LEFT = 1,
        RIGHT = 2
    }
    /// <summary>
    /// Sideways step applied per Update call without Time.deltaTime, so ten calls shift a swerving
    /// car 0.1 * 10 = 1 unit in x.
    /// </summary>
    protected static readonly Vector3 ALARMSPEED = new Vector3(0.1f, 0, 0);
    protected const byte ST_TURN_LEFT = 1;
    protected const byte ST_TURN_RIGHT = 2;
    /// <summary>
    /// Filled once per transform name by the first car built on it. Later cars on a transform with
    /// that name are reset to the stored rotation and height. SetActiveRecursively looks the name
    /// up, so the entry must exist before that call.
    /// </summary>
    protected static readonly Dictionary<string, Vector3> originRotation = new Dictionary<string, Vector3>();
    protected static readonly Dictionary<string, float> originPosY = new Dictionary<string, float>();
    /// <summary>
    /// Every car here is moved by UpdateActiveCars and seen by the dodge, collision and hit tests.
    /// SetActiveRecursively(true) adds a car once, while UpdateActiveCars and ClearActiveCars
    /// remove cars.
    /// </summary>
    protected static readonly List<Car> activeCars = new List<Car>();
    protected static readonly int NUMBER_TO_CHANGE_LIGHT_ANIMATION = 15;

    /// <summary>
    /// Global.DUCK_BOUNDS index where the current swerve stops. CheckDodge uses 1 when the car sits
    /// off Global.RANDOM_OBJ_POSX[1]; otherwise 0 means a left swerve and 2 a right one.
    /// </summary>
    protected int turnIdx;

    protected TURN_DIR dir;
    
    /// <summary>
    /// NORMAL 默认状态
    /// LEFT   调整方向到 左侧可行驶区间
    /// RIGHT  调整方向到 右侧可行驶区间
    /// </summary>
    protected byte _state;
    protected byte _preState;

    /// <summary>
    /// 记录当前帧中的位置GetPosition()
    /// </summary>
    protected Vector3 CurPos;

    /// <summary>
    /// 是否撞到了玩家，如果是，那么车和车辆前灯等就会停止移动了，此时动画会跳帧但没关系，因为摩托车池会在gameover时清空，故不会动画会不会有闪烁的问题
    /// </summary>
    public bool IsCollider;
    
    public BoxCollider collider;

    /// <summary>
    /// Forward speed in z units per second. It is rerolled on non-turn state changes, decays while
    /// swerving, and is swapped when two cars overlap.
    /// </summary>
    public float Speed;

    /// <summary>
    /// Selects the constructor's tween and the Global.NPC_CAR_MASS and NPC_CAR_DRAG entries. A Type
    /// from Global.MOTO_MIN to MOTO_MAX marks the car as a motorcycle.
    /// </summary>
    public int Type;

    public Car(int type, Transform trans)
        : base(trans)
    {

        // Only the first car seen on a name records it, so the stored values persist when the same
        // transform is reused after being moved.
        if (!originRotation.ContainsKey(trans.name))
        {
            originRotation.Add(trans.name, trans.eulerAngles);
        }
        if (!originPosY.ContainsKey(trans.name))
        {
            originPosY.Add(trans.name, trans.position.y);
        }
        this.Type = type;
        IsCollider = false;
        collider = trans.GetComponent<BoxCollider>();
        if (collider == null)
        {
            Debug.LogError("Npc car or moto hadn't band BoxCollider ");
        }
        state = ST_NORMAL;
        // Registers the car and enables its collider; this must come after the dictionary fills,
        // because the override reads originRotation.
        SetActiveRecursively(true, true);
        SetY(originPosY[trans.name], false);
        trans.eulerAngles = originRotation[trans.name];
        Game.SetCarRecover(trans);
        // Types without a case get no tween. The listed ones move between their current local y
        // and the given y, 0.5 seconds each way.
        switch (type)
        {
        case 0:
            ShockCar(trans, -0.5f, 0.5f);
            break;
        case 1:
            ShockCar(trans, -0.7f, 0.5f);
            break;
        case 2:
            ShockCar(trans, -0.5f, 0.5f);
            break;
        case 3:
            ShockCar(trans, -0.2f, 0.5f);
            break;
        case 4:
            ShockCar(trans, -0.2f, 0.5f);
            break;
        case 5:
            ShockCar(trans, -0.5f, 0.5f);
            break;
        case 8:
            ShockCar(trans, 0.2f, 0.5f);
            break;
        case 9:
            ShockCar(trans, 0.4f, 0.5f);
            break;
        }
    }

    /// <summary>
    /// Tweens localPosition.y to the absolute value y over duration seconds and back, without end
    /// (-1 iterations, PingPong); Turn stops it by killing all tweens on this car's transform.
    /// </summary>
    public void ShockCar(Transform transCar, float y, float duration)
    {
        GoTweenConfig tweenConfig = new GoTweenConfig();//定义缓动配置

        tweenConfig.setIterations(-1, GoLoopType.PingPong);//设置循环次数
        tweenConfig.vector3YProp("localPosition", y, false);//设置Y轴缓动属性
        Go.to(transCar, duration, tweenConfig);//初始化
    }

    #region TURN
    protected void Turn(TURN_DIR dir)
    {
        if (this.dir == dir)
        {
            return;
        }
        this.dir = dir;
        Go.killAllTweensWithTarget(transform);
    }
    #endregion
    /// <summary>
    /// Setting the current value is ignored and leaves _preState alone. Any other change stores the
    /// old value in _preState. Non-turn values reroll Speed from Global.NPC_CAR_SPEED[0..1], while
    /// turn values keep Speed, so a swerve slows the existing speed.
    /// </summary>
    public virtual byte state
    {
        get
        {
            return _state;
        }
        set
        {
            if (_state == value)
            {
                return;
            }
            _preState = _state;
            switch (value)
            {
            case ST_TURN_LEFT:
            case ST_TURN_RIGHT:
                break;
            default:
                Speed = Random.Range(Global.NPC_CAR_SPEED[0], Global.NPC_CAR_SPEED[1]);
                break;
            }
            _state = value;
        }
    }
    /// <summary>
    /// Called per frame from UpdateActiveCars; it builds the new position in CurPos and writes it
    /// back once at the end.
    /// </summary>
    protected virtual void Update()
    {
        //玩家与npc车撞到了或者自身隐藏着就不更新了
        if (!active || IsCollider)
        {
            return;
        }

        // Only a negative speed is rerolled; zero leaves the car standing.
        if (Speed < 0)
        {
            Speed = Random.Range(Global.NPC_CAR_SPEED[0], Global.NPC_CAR_SPEED[1]);
        }
        float[] bounds = Global.DUCK_BOUNDS;
        CurPos = transform.position;
        // Forward motion scales with Time.deltaTime, unlike the x step and the 2% decay below.
        CurPos.z += Speed * Time.deltaTime;
        switch (_state)
        {
            case ST_TURN_LEFT:
                {
                    // Speed drops 2% per call while swerving, so 10 calls take a speed of 10 to
                    // about 8.17.
                    Speed *= 0.98f;
                    CurPos -= ALARMSPEED;
                    // Passing the bound snaps x onto it exactly, which lets CheckDodge's exact x
                    // comparison match cars that ended on the same bound.
                    if (CurPos.x <= bounds[turnIdx])
                    {
                        CurPos = new Vector3(bounds[turnIdx], CurPos.y, CurPos.z);
                        // Goes through the setter, so the turn value becomes _preState; if the
                        // earlier state was not a turn, Speed is rerolled.
                        state = _preState;
                    }
                }
                break;
            case ST_TURN_RIGHT:
                {
                    Speed *= 0.98f;
                    CurPos += ALARMSPEED;
                    if (CurPos.x >= bounds[turnIdx])
                    {
                        CurPos = new Vector3(bounds[turnIdx], CurPos.y, CurPos.z);
                        state = _preState;
                    }
                }
                break;
            default:
                {
                    // A turn set here takes effect from the next call; this frame still moves
                    // straight.
                    CheckDodge();
                    CheckDodgeWithObstacle();
                }
                break;
        }

        transform.position = CurPos;
    }

    /// <summary>
    /// 处理NPC车与NPC车的碰撞.碰撞交换了速度
    /// </summary>
    public static void DealCollitionWithOtherNpcCar()
    {
        // Each unordered pair is tested once, since j starts at i + 1. Overlapping world AABBs
        // swap speeds, so a pair still overlapping on the next call swaps back.
        for (int i = 0; i < activeCars.Count - 1; ++i)
        {
            Car cur = activeCars[i];
            for (int j = i + 1; j < activeCars.Count; ++j)
            {
                Car other = activeCars[j];
                if (cur != other)
                {
                    if (cur.collider.bounds.Intersects(other.collider.bounds))
                    {
                        //进行swap操作
                        float velocity = cur.Speed;

                        cur.Speed = other.Speed;
                        other.Speed = velocity;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 处理npc自身与自身的障碍物检测,如果检测到了前方有车辆，那么就一定会有减速或变速操作，当然这也是有几率的,
    ///<b>这种做法思想常见于几何方法中(注：只是碰撞到遮挡车的车体就会发生躲避操作，如果距离遮挡车足够近 -_-!!)</b>
    /// </summary>
    /// <returns>是否发生了线路切换</returns>
    protected bool CheckDodge()
    {
        // Returns at the first blocker found after setting turnIdx and state for the swerve; it
        // does not move the car.
        float myX = GetX(false);
        foreach (Car car in activeCars)
        {
            // Only other cars driving straight can block, so a swerving car is ignored.
            if ((car != this) && (car.state == ST_NORMAL))
            {
                float otherX = car.GetX(false);
                float disX = otherX - myX;

                // This is an exact float equality, so only cars at the identical x count as in
                // line, for example two that were both snapped to the same bound.
                if (disX == 0)
                {
                    float disZ = car.GetZ(false) - GetZ(false);
                    // The blocker must be ahead within the alarm distance, meaning disZ is in (0,
                    // Global.NPC_CAR_ALARM_DIS].
                    if (disZ <= Global.NPC_CAR_ALARM_DIS && disZ > 0)
                    {
                        // disX is reused for the car's own offset from Global.RANDOM_OBJ_POSX[1].
                        // Positive swerves left and negative swerves right, both stopping at bound
                        // 1. Zero picks left to bound 0 or right to bound 2 with even odds.
                        disX = myX - Global.RANDOM_OBJ_POSX[1];
                        if (disX > 0)
                        {
                            turnIdx = 1;
                            state = ST_TURN_LEFT;
                        }
                        else if (disX < 0)
                        {
                            turnIdx = 1;
                            state = ST_TURN_RIGHT;
                        }
                        else if (Random.Range(0f, 1f) < 0.5f)
                        {
                            turnIdx = 0;
                            state = ST_TURN_LEFT;
                        }
                        else
                        {
                            turnIdx = 2;
                            state = ST_TURN_RIGHT;
                        }

                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Looks for an obstacle item ahead that overlaps the car in x and starts a swerve, returning
    /// true at the first match.
    /// </summary>
    protected bool CheckDodgeWithObstacle()
    {
        float myX = GetX(false);
        List<Item> items = GameScene.Instance.list_items;
        foreach (Item item in items)
        {
            if (item.Type == Global.ITEM_OBSTACLEV)
            {
                float disX = item.GetX(false) - myX;
                float disZ = item.GetZ(false) - GetZ(false);

                float width = item.transform.collider.bounds.size.x;
                float height = item.transform.collider.bounds.size.z;

                float carWidth = transform.collider.bounds.size.x;
                float carHight = transform.collider.bounds.size.z;

                // x overlap means |disX| is below half the summed widths. The z window is (height
                // + carHight/2, NPC_CAR_ALARM_DIS + height + carHight/2]; with height 2, carHight
                // 4 and alarm 10 that is (4, 14].
                if (disX >= 0 && disX < (width + carWidth) / 2 && state == ST_NORMAL
                    && disZ <= Global.NPC_CAR_ALARM_DIS + height + carHight / 2 && disZ > height + carHight / 2)
                {

                    // An obstacle centred at or right of the car's x sends it right to bound 2;
                    // one to its left sends it left to bound 0.
                    turnIdx = 2;
                    state = ST_TURN_RIGHT;

                    return true;
                }
                else
                    if (disX < 0 && disX > -(width + carWidth) / 2 && state == ST_NORMAL
                    && disZ <= Global.NPC_CAR_ALARM_DIS + height + carHight / 2 && disZ > height + carHight / 2)
                    {
                        turnIdx = 0;
                        state = ST_TURN_LEFT;

                        return true;
                    }

            }
            // For this type the window uses half the obstacle depth: (height/2 + carHight,
            // NPC_CAR_ALARM_DIS + height/2 + carHight/2]. With height 2, carHight 4 and alarm 10
            // that is (5, 13].
            if (item.Type == Global.ITEM_OBSTACLEH)
            {
                UnityEngine.Vector3 wallsize = item.transform.collider.bounds.size;//获取该障碍体的大小
                float width = wallsize.x;
                float height = wallsize.z;

                float disX = item.GetX(false) - myX;
                float disZ = item.GetZ(false) - GetZ(false);

                UnityEngine.Vector3 carsize = transform.collider.bounds.size;
                float carWidth = carsize.x;
                float carHight = carsize.z;


                // The disX > 0, < 0 and == 0 branches all choose the same way, by the sign of the
                // obstacle's own x rather than its side of the car. Positive x turns left to bound
                // 0, negative turns right to bound 2, and exactly 0 picks either with even odds.
                if (disX > 0 && disX < (width + carWidth) / 2 && state == ST_NORMAL)
                {
                    if (disZ <= Global.NPC_CAR_ALARM_DIS + height / 2 + carHight / 2 && disZ > height / 2 + carHight)
                    {
                        if (item.GetX(false) > 0)
                        {
                            turnIdx = 0;
                            state = ST_TURN_LEFT;

                            return true;
                        }
                        else if (item.GetX(false) < 0)
                        {
                            turnIdx = 2;
                            state = ST_TURN_RIGHT;

                            return true;
                        }
                        else if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                        {
                            turnIdx = 2;
                            state = ST_TURN_RIGHT;

                            return true;
                        }
                        else
                        {
                            turnIdx = 0;
                            state = ST_TURN_LEFT;

                            return true;
                        }
                    }
                }
                else
                    if (disX < 0 && disX > -(width + carWidth) / 2 && state == ST_NORMAL)
                    {
                        if (disZ <= Global.NPC_CAR_ALARM_DIS + height / 2 + carHight / 2 && disZ > height / 2 + carHight)
                        {
                            if (item.GetX(false) > 0)
                            {
                                turnIdx = 0;
                                state = ST_TURN_LEFT;

                                return true;
                            }
                            else if (item.GetX(false) < 0)
                            {
                                turnIdx = 2;
                                state = ST_TURN_RIGHT;

                                return true;
                            }
                            else if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                            {
                                turnIdx = 2;
                                state = ST_TURN_RIGHT;

                                return true;
                            }
                            else
                            {
                                turnIdx = 0;
                                state = ST_TURN_LEFT;

                                return true;
                            }
                        }
                    }
                    else
                        if (disX == 0 && disZ <= Global.NPC_CAR_ALARM_DIS + height / 2 + carHight / 2 && disZ > height / 2 + carHight)
                        {
                            if (item.GetX(false) > 0)
                            {
                                turnIdx = 0;
                                state = ST_TURN_LEFT;

                                return true;
                            }
                            else if (item.GetX(false) < 0)
                            {
                                turnIdx = 2;
                                state = ST_TURN_RIGHT;

                                return true;
                            }
                            else if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                            {
                                turnIdx = 2;
                                state = ST_TURN_RIGHT;
                                return true;
                            }
                            else
                            {
                                turnIdx = 0;
                                state = ST_TURN_LEFT;
                                return true;
                            }
                        }

            }
        }
        return false;
    }

    /// <summary>
    /// 寻找前方最近的摩托车，用于 dog 发动攻击，即：咬摩托车
    /// </summary>
    public static Car FindSuitableMotoForAttack(Vector3 myMotoPos)
    {
        // Among unwrecked motorcycles whose z lies in (Sight.MIN_TO_ATTACK,
        // Sight.MAX_TO_SEARCH_ATTACK] ahead of myMotoPos, picks the one nearest in the XZ plane;
        // returns null if none qualifies.
        float myX = myMotoPos.x;
        float myZ = myMotoPos.z;

        Car targetMoto = null;
        float minLength = float.MaxValue;

        foreach (Car car in activeCars)
        {
            if(car.Type < Global.MOTO_MIN || car.Type > Global.MOTO_MAX)
            {
                continue;
            }
            //如果NPC摩托车已经被撞了，就不让野狗去咬了
            if (car.IsCollider)
            {
                continue;
            }

            float disX = car.GetX(false) - myX;
            float disZ = car.GetZ(false) - myZ;

            //车的前灯此时不用去咬了，没那个时间去咬了
            if (disZ <= Sight.MIN_TO_ATTACK || disZ > Sight.MAX_TO_SEARCH_ATTACK)
            {
                continue;
            }

            // Strict < keeps the earlier car in activeCars when distances are equal.
            float dis = Mathf.Sqrt(disX * disX + disZ * disZ);

            if (dis < minLength)
            {
                targetMoto = car;
                minLength = dis;
            }
        }
        return targetMoto;
    }

    /// <summary>
    /// 回收摩托车
    /// </summary>
    public override void Dispose()
    {
        // Clearing transform at the end makes any later call skip this block.
        if (transform)
        {
            // Deactivation restores the stored rotation and disables the BoxCollider but leaves
            // the car in activeCars; callers remove it.
            SetActiveRecursively(false, true);

            IsCollider = false;
            Animation anim = transform.gameObject.animation;

            //npc重新跑步
            if (anim && Type >= Global.MOTO_MIN && Type <= Global.MOTO_MAX)
            {
                foreach (AnimationState state in anim)
                {
                    if (state.name.Equals("running"))
                    {
                        anim.Play("running");
                    }
                }
            }

            Rigidbody rigid = transform.GetComponent<Rigidbody>();
            if (rigid != null)
            {
                // Removes any Rigidbody that AddRigidOnCar added; Unity's Destroy completes at the
                // end of the frame.
                Object.Destroy(rigid);
            }

            transform = null;

            
        }
    }

    /// <summary>
    /// Passes true for recursively to the base whatever the argument, restores the recorded
    /// rotation, and sets the BoxCollider's enabled flag to value. Only activation touches
    /// activeCars, adding the car if it is absent.
    /// </summary>
    public override void SetActiveRecursively(bool value, bool recursively = true)
    {
        base.SetActiveRecursively(value, true);
        // Throws KeyNotFoundException if no car was constructed on a transform with this name.
        transform.eulerAngles = originRotation[transform.name];
        transform.GetComponent<BoxCollider>().enabled = value;
        if (value && !activeCars.Contains(this))
        {
            activeCars.Add(this);
        }
    }

    /// <summary>
    /// 检测NPC车是否撞到了玩家
    /// </summary>
    public static bool HitTestWithActiveCars(Collider collider)
    {
        foreach (Car car in activeCars)
        {
            //collider.bounds 是 AABB
            if (car.IsCollider) //因为车可能是撞电线杆撞上了，并不是撞玩家了
            {
                continue;
            }
            Bounds boundsOfBox = car.collider.bounds;
            if (boundsOfBox.Intersects(collider.bounds))
            {
                //当NPC车被撞到时，才赶紧添加刚体,这种添加是需要性能开销的
                AddRigidOnActiveCars();

                // Returns at the first hit, after giving every active car a Rigidbody, not just
                // the one that was hit.
                return true;
            }
        }
        return false;
    }
    public static void AddRigidOnActiveCars()
    {
        foreach (Car item in activeCars)
        {
            AddRigidOnCar(item);
        }
    }

    public static Rigidbody AddRigidOnCar(Car car)
    {
        if (car == null)
        {
            return null;
        }
        Rigidbody rigid = car.transform.GetComponent<Rigidbody>();
        if (rigid == null)
        {
            rigid = car.transform.gameObject.AddComponent<Rigidbody>();
        }
        // Type indexes Global.NPC_CAR_MASS and NPC_CAR_DRAG directly, so it must be a valid index
        // into both.
        rigid.mass = Global.NPC_CAR_MASS[car.Type];
        rigid.drag = Global.NPC_CAR_DRAG[car.Type];
        if (car.Type == Global.POLICE_CAR_TYPE)
        {
            // FreezeRotation already covers all three rotation axes, so this mask freezes every
            // rotation plus vertical position.
            rigid.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }

        return rigid;
    }

    /// <summary>
    /// Per-tick driver that moves every listed car and retires those whose z has dropped to outSign
    /// or below.
    /// </summary>
    public static void UpdateActiveCars(float outSign)
    {
        Car car = null;
        // Walks backward so RemoveAt(i) does not shift the cars still to be visited.
        for (int i = activeCars.Count - 1; i >= 0; --i)
        {
            car = activeCars[i];
            if (car != null) 
            {
                if (car.transform != null)
                {
                    if (car.transform.position.z <= outSign)
                    {
                        //遮挡物回收时，还要所撞判定禁止
                        BoxCollider bc = car.GetComponent<BoxCollider>();
                        if (bc != null)
                        {
                            bc.enabled = false;
                        }
                        // Dispose leaves the car in the list, so the RemoveAt right after it is
                        // what stops further updates.
                        car.Dispose();
                        activeCars.RemoveAt(i);
                    }
                    else
                    {
                        car.Update();
                    }
                }
                else
                {
                    #region add：不仅要回收，针对"车被撞毁但未被销毁"这种情况，还要Dispose
                    // A car whose transform is already null is taken off the list as well.
                    car.Dispose();
                    activeCars.RemoveAt(i);
                    #endregion
                }
            }
        }
    }

    public static void ClearActiveCars()
    {
        // Dispose does not add to activeCars when deactivating, so this foreach is not disturbed;
        // the list is emptied afterwards.
        foreach (Car item in activeCars)
        {
            item.Dispose();
        }
        activeCars.Clear();
    }
}
