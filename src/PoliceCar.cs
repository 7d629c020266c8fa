/*
 * Police NPC car built on Car. It adds three states, chase, overtake and level, and hands every
 * other state to the base Car logic. Active spawns the car ahead of the player once a cooldown has
 * passed; the cooldown is shared by all police cars through a static time. Each active frame,
 * Update runs the state machine from the car's z and x offsets to the player's transform and then
 * checks collisions. A hit stops the car, flags it IsCollider and adds a Rigidbody. The next
 * Update tweens collided cars to a stop, and Dispose then clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Patterns;
using NorvaDex.Structs;
using NorvaDex.Interfaces;


public class PoliceCar : Car
{
    /// <summary>
    /// These three values are handled here; any other value goes to the base Car state logic.
    /// </summary>
    private const byte ST_CHASE = 3;
    private const byte ST_OVERTAKE = 4;
    private const byte ST_OVERHEAD = 5;
    private BoxCollider bc;
    /// <summary>
    /// Distances behind the player along z: more than 20 behind, the car speeds up hard; between 14
    /// and 20 behind, it runs slightly faster than the player; within 14, it holds back and may
    /// start to overtake.
    /// </summary>
    private static float CUTOFFPOINT_DISTANCE_TO_CHASE_NO_TURN = 20.0f;
    private static float CUTOFFPOINT_DISTANCE_TO_CHASE_LITTLE_TURN = 14.0f;
    private float _width;
    private float _length;
    private float _motoWidth;
    private float _motoLength;
    /// <summary>
    /// Static, so the spawn cooldown counts from the last police car disposed, whichever instance
    /// that was.
    /// </summary>
    private static float _lastDeactiveTime = 0f;
    /// <summary>
    /// Time.time before which no new overtake attempt is rolled.
    /// </summary>
    private float _keepChaseTime = 0f;

    public PoliceCar(Transform trans)
        : base(OBJ_TYPE.POLICE_CAR, trans)
    {
        bc = trans.GetComponent<BoxCollider>();
        if (bc == null)
        {
            // A missing collider is only logged.
            Debug.LogError("police car not band boxcollider");
        }

        SetActiveRecursively(false);
    }

    public override void SetActiveRecursively(bool value, bool recursively = true)
    {
        base.SetActiveRecursively(value, recursively);

        //初始化警车宽度和长度
        if (value && _width < 1f)
        {
            // Sizes are measured once, on the first activation, while _width is still below 1.
            // Width comes from the z extent and length from the x extent; a width of 3 gives a
            // moto width of 1.
            _width = collider.bounds.size.z;
            _length = collider.bounds.size.x;
            _motoWidth = _width / 3.0f;
            _motoLength = _length / 2.0f;
        }

        // The volume is reapplied on every activation change, so a volume changed in LocalDB takes
        // effect at the next spawn or dispose.
        AudioSource source = transform.GetComponent<AudioSource>();
        source.volume = LocalDB.soundVolume;
    }

    public void UpdateSoundVolume()
    {
        AudioSource source = transform.GetComponent<AudioSource>();
        source.volume = LocalDB.soundVolume;
    }

    public override byte state
    {
        get { return base.state;}
        set
        {

            // Assigning the current state again has no effect, so none of the entry actions below
            // run twice.
            if (_state == value)
            {
                return;
            }

            switch (value)
            {
                case ST_CHASE: //追赶状态
                    // Chasing starts at 1.1 times the z part of the start car speed.
                    Speed = Global.START_CAR_SPEED.z * 1.1f;
                    break;
                case ST_OVERTAKE: //超车
                    // Overtaking picks a side with even odds.
                    if (Random.Range(0f, 1f) < 0.5f)
                    {
                        Turn(TURN_DIR.LEFT);
                    }
                    else
                    {
                        Turn(TURN_DIR.RIGHT);
                    }
                    break;
                case ST_OVERHEAD://齐平状态
                    Turn(TURN_DIR.NORMAL);
                    break;
                default:
                    // Any base state restarts at a random NPC speed before the base setter handles
                    // it.
                    Speed = Random.Range(Global.NPC_CAR_SPEED[0], Global.NPC_CAR_SPEED[1]);
                    base.state = value;
                    break;
            }
            _state = value;
        }
    }

    protected override void Update()
    {
        if (!active || IsCollider)//碰撞后消失
        {
            // Runs while this car is inactive or has crashed. For every collided car in the shared
            // list, it starts a 3 s tween of Speed to 0 whose completion disposes the car and
            // removes it from the list.
            for (var i = Car.activeCars.Count - 1; i >= 0; i--)
            {
                var itemTemp = Car.activeCars[i];

                if (itemTemp.IsCollider)
                {
                    //延迟3s后消失
                    Go.to(itemTemp, 3.0f, new GoTweenConfig().floatProp("Speed", 0f, false)
                        .onComplete((AbstractGoTween c) =>
                        {
                            itemTemp.Dispose();
                            Car.activeCars.Remove(itemTemp);
                        }
                    ));
                }
               
            }
            
            return;
        }

        //Declaration the local variable
        Transform mycar = Game.mycar_transform;
        float moveSpeed = Game.moveSpeed.z;
        CurPos = transform.position;
        // Example: the police car at z 90 with the player at z 100 gives -10.
        float distanceZ = GetZ(false) - mycar.position.z; //若为负，则说明比机车快，若为正，则说明比机车慢
        float distanceX = GetX(false) - mycar.position.x;
        float speed = 0.0f;

        switch (_state)
        {
            case ST_CHASE:
                #region 追赶状态
                // 比机车慢则转状态
                if (distanceZ > 0)
                {
                    // Once it is ahead of the player, the chase ends and the car returns to normal
                    // driving.
                    state = ST_NORMAL;
                    break;
                }

                // Example bands: at -10 it runs at 0.95 times the player's speed and may roll an
                // overtake; at -16 it runs at 1.02 times; at -25 it runs at least 1.04 times,
                // keeping any higher speed it already has.
                if (distanceZ > -CUTOFFPOINT_DISTANCE_TO_CHASE_NO_TURN)
                {
                    if (distanceZ > -CUTOFFPOINT_DISTANCE_TO_CHASE_LITTLE_TURN)
                    {
                        Speed = moveSpeed * 0.95f;

                        //一定时间后继续追赶
                        if (Time.time > _keepChaseTime)
                        {
                            // Overtakes only while the player is below 90% of max speed, and then
                            // with a 70% chance; otherwise it waits a random interval before
                            // rolling again.
                            if (moveSpeed < Game.maxSpeed * 0.9f && Random.Range(0f, 1f) < 0.7f)
                            {
                                state = ST_OVERTAKE;
                            }
                            else
                            {
                                _keepChaseTime = Time.time + Random.Range(Global.MIN_KEEP_CHASE_TIME, Global.MAX_KEEP_CHASE_TIME);
                            }
                        }
                    }
                    else
                    {
                        Speed = moveSpeed * 1.02f;
                    }

                    // A lateral gap of more than 2 trims speed by 5%.
                    if (distanceX > 2f || distanceX < -2f)
                    {
                        Speed *= 0.95f;
                    }
                }
                else
                {
                    speed = moveSpeed * 1.04f;
                    Speed = Speed < speed ? speed : Speed;
                }

                //change x
                if (distanceX > 0.1f)
                {
                    // Steers 0.1 per frame toward the player's x, with a dead zone of ±0.1.
                    CurPos.x -= 0.1f;
                }
                else if (distanceX < -0.1f)
                {
                    CurPos.x += 0.1f;
                }

                // Scales speed by 1.1 at a standing player, by 0.95 at max speed, and by 1.025 at
                // half of max speed, so the chase eases off as the player speeds up.
                Speed *= 1.1f - 0.15f * moveSpeed / Game.maxSpeed;
                // Advances by speed times frame time, so the distance covered does not depend on
                // the frame rate.
                CurPos.z += Speed * Time.deltaTime;

                transform.position = CurPos;
                #endregion
                break;
            case ST_OVERTAKE:
                #region 超车状态
                // While either dodge check from Car returns true, this state moves nothing itself
                // for that frame.
                if (!CheckDodge() && !CheckDodgeWithObstacle())
                {
                    if (distanceZ > 0)
                    {
                        // More than 9 ahead: it matches the player's speed and slides 0.05 per
                        // frame onto the player's x. Once within ±0.05, it switches to the level
                        // state.
                        if (distanceZ > 9f)
                        {
                            Speed = moveSpeed;

                            if (distanceX > 0.05f)
                            {
                                CurPos.x -= 0.05f;
                                Turn(TURN_DIR.LEFT);
                            }
                            else if (distanceX < -0.05f)
                            {
                                CurPos.x += 0.05f;
                                Turn(TURN_DIR.RIGHT);
                            }
                            else
                            {
                                state = ST_OVERHEAD;
                            }
                        }
                        else
                        {
                            Turn(TURN_DIR.NORMAL);
                            // Within 9 ahead: it drives straight and eases off against a near-max
                            // player, otherwise pulling further ahead.
                            if (moveSpeed > Game.maxSpeed * 0.9f)
                            {
                                Speed = moveSpeed * 0.96f;
                            }
                            else
                            {
                                Speed = moveSpeed * 1.04f;
                            }
                        }
                    }
                    else
                    {
                        // Still behind: it steers out to pass. (_width + _motoWidth) / 2 is the
                        // lateral gap needed; a width of 3 and a moto width of 1 give 2.
                        if (distanceZ > -CUTOFFPOINT_DISTANCE_TO_CHASE_LITTLE_TURN)
                        {
                            Speed = moveSpeed;
                        }

                        //转向
                        if (this.dir == TURN_DIR.RIGHT)
                        {
                            // Turning right, it keeps moving +0.1 per frame until clear. Near the
                            // right road edge (ROAD_HALF_SIZE - _width / 2), it flips to the left
                            // instead.
                            if (CurPos.x > Global.ROAD_HALF_SIZE - _width / 2 && distanceX <= (_width + _motoWidth) / 2)
                            {
                                Turn(TURN_DIR.LEFT);
                            }
                            else if (distanceX <= (_width + _motoWidth) / 2)
                            {
                                CurPos.x += 0.1f;
                            }
                            else
                            {
                                Turn(TURN_DIR.NORMAL);
                            }
                        }
                        else if (dir == TURN_DIR.LEFT)
                        {
                            // Mirrors the right-turn case for the left edge.
                            if (CurPos.x < -Global.ROAD_HALF_SIZE + _width / 2 && distanceX >= -(_width + _motoWidth) / 2)
                            {
                                Turn(TURN_DIR.RIGHT);
                            }
                            else if (distanceX >= -(_width + _motoWidth) / 2)
                            {
                                CurPos.x -= 0.1f;
                            }
                            else
                            {
                                Turn(TURN_DIR.NORMAL);
                            }
                        }
                        else
                        {
                            // With no turn set, it turns away from the side it is on. When already
                            // clear, it drives straight at 1.04 times the player's speed.
                            if (distanceX < (_width + _motoWidth) / 2 && distanceX > 0)
                            {
                                Turn(TURN_DIR.RIGHT);
                            }
                            else if (distanceX > -(_width + _motoWidth) / 2 && distanceX < 0)
                            {
                                Turn(TURN_DIR.LEFT);
                            }
                            else
                            {
                                Turn(TURN_DIR.NORMAL);
                                Speed = moveSpeed * 1.04f;
                            }
                        }

                        Speed *= 1.1f - 0.15f * moveSpeed / Game.maxSpeed;
                    }

                    CurPos.z += Speed * Time.deltaTime;
                    transform.position = CurPos;
                }
                #endregion
                break;
            case ST_OVERHEAD:
                #region 齐平状态
                //处理闪避
                if (!CheckDodge() && !CheckDodgeWithObstacle())
                {
                    // Running at 0.98 times the player's speed, the car slowly drops behind while
                    // level.
                    Speed = moveSpeed * 0.98f;

                    if (distanceX > 2f || distanceX < -2f)
                    {
                        Speed *= 0.99f;
                    }

                    // Once the player is more than 10 units ahead of it, it drops back into the
                    // chase.
                    if (distanceZ < -10f)
                    {
                        state = ST_CHASE;
                    }

                    CurPos.z += Speed * Time.deltaTime;

                    transform.position = CurPos;
                }
                #endregion
                break;
            default:
                // In any base state, a car more than 10 behind the player starts chasing;
                // otherwise the base Car update drives it.
                if (distanceZ < -10f
                    && _state != ST_OVERTAKE)
                {
                    state = ST_CHASE;
                }
                else
                {
                    base.Update();
                }

                break;
        }

        // Collision checks run after movement on every active frame, including frames in which a
        // dodge check skipped movement.
        CheckCollisition();
        Car.DealCollitionWithOtherNpcCar();
    }


    private void dodgeMoto()
    {
        foreach (var item in Car.activeCars)
        {
            if (item != this &&
                item.collider.bounds.Intersects(this.collider.bounds))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Only the first other active car whose bounds overlap is handled. Both cars are stopped and
    /// flagged, the other car gets its rigidbody through AddRigidOnCar, and this car adds a
    /// Rigidbody only if it has none. The obstacle check runs whether or not a car was hit.
    /// </summary>
    private void CheckCollisition()
    {
        foreach (var item in Car.activeCars)
        {
            if (item != this &&
                item.collider.bounds.Intersects(this.collider.bounds))
            {
                Facade.Instance.SendNotification(NotificationHelper.PLAY_SOUND, "car-collision");
                Facade.Instance.SendNotification(NotificationHelper.SCREEN_SHOCK);
                LocalDB.destroyPoliceCarNum ++;

                IsCollider = true;
                Speed = 0f;

                //碰撞两辆车
                item.IsCollider = true;
                item.Speed = 0.0f;


                Car.AddRigidOnCar(item);

                Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
                if (rigidbody == null)
                {
                    rigidbody = transform.gameObject.AddComponent<Rigidbody>();
                }
                break;
            }
        }
        
        CheckCollideWithObstacle(); //检测与障碍物碰撞
    }

    
    /// <summary>
    /// 检测和障碍物的碰撞
    /// </summary>
    protected void CheckCollideWithObstacle()
    {
        // Only OBSTACLE and ASSIST scene items count. A hit does the same as a car crash, except
        // that the other object is left alone.
        foreach (var item in GameScene.Instance.list_items)
        {
            if (item.Type == SceneObjectType.OBSTACLE || item.Type == SceneObjectType.ASSIST)
            {
                if (item.collider.bounds.Intersects(this.collider.bounds))
                {
                    Facade.Instance.SendNotification(NotificationHelper.PLAY_SOUND, "car-collision");
                    Facade.Instance.SendNotification(NotificationHelper.SCREEN_SHOCK);

                    LocalDB.destroyPoliceCarNum ++;

                    IsCollider = true;
                    Speed = 0f;

                    Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
                    if (rigidbody == null)
                    {
                        rigidbody = transform.gameObject.AddComponent<Rigidbody>();
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// 激活
    /// </summary>
    public void Active()
    {
        // Does nothing if the car is already active, or if less than POLICE_ACTIVE_INTERVAL has
        // passed since any police car was disposed.
        if (Time.time - _lastDeactiveTime < Global.POLICE_ACTIVE_INTERVAL || active)
        {
            return;
        }

        // The field is written directly so the state setter's entry actions do not run; speed is
        // set explicitly below.
        _state = ST_NORMAL;
        SetActiveRecursively(true);

        Speed = Random.Range(Global.NPC_CAR_SPEED[0], Global.NPC_CAR_SPEED[1]);
        // The spawn x is one of the preset lanes, y is the stored original height for this
        // object's name, and z is GENERATE_NPCCAR_DIS plus a random NPC spacing ahead of the
        // player.
        SetX(Global.RANDOM_OBJ_POSX[Random.Range(0, Global.RANDOM_OBJ_POSX.Length)], false);

        SetY(originPosY[transform.name], false);

        float movePosz = Game.mycar_transform.position.z + Global.GENERATE_NPCCAR_DIS;
        SetZ(movePosz + Random.Range(Global.NPC_CAR_SPACE[0], Global.NPC_CAR_SPACE[1]), false);
    }

    public override void Dispose()
    {
        // Unity's bool check on transform is false once the object has been destroyed, so the
        // reset is skipped then.
        if (transform)
        {
            IsCollider = false;
            _state = ST_NORMAL;
            // Starts the shared spawn cooldown checked in Active.
            _lastDeactiveTime = Time.time;

            Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                // Removes the Rigidbody added on collision, so the next spawn moves purely by
                // script.
                Object.Destroy(rigidbody);
            }

            SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Backed by the static field, so reading or writing it through any instance affects every
    /// police car.
    /// </summary>
    public float LastDeactiveTime
    {
        get { return _lastDeactiveTime; }
        set { _lastDeactiveTime = value; }
    }
}
