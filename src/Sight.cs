/*
 * Drives an enemy's aim marker. Show places a green marker at the start object and sets the target
 * car. Each frame, Update moves the marker toward the target in x and z and locks it onto the
 * target when it gets close. After that, while the marker lies within attack range ahead of the
 * start object, a red marker follows at the start's x and the green marker pulses; otherwise the
 * red marker is hidden. isShouldAttacking and isShouldChangeTarget answer range questions from the
 * current positions. Reset releases the target and records it as the previous one.
 */
using UnityEngine;

//敌人的视线管理器



public class Sight : MonoBehaviour {
	
	public static readonly float MIN_TO_ATTACK; //多少虚幻单位敌人可以发起攻击触发器距离敌人视线发射点

	/// <summary>
	/// Attack range is measured along z, from the start object forward: more than MIN_TO_ATTACK and
	/// less than 150.
	/// </summary>
	public static readonly float MAX_TO_ATTACK = 150.0f;  //多少虚幻单位敌人可以发起攻击触发器距离敌人视线发射点

	public static readonly float MAX_TO_SEARCH_ATTACK = 280.0f; //追踪最大距离

	public static readonly float MIN_TO_SEARCH_ATTACK = 1.0f; //追踪最小距离

	/// <summary>
	/// The target's x must be within 1 of the start's x for an attack.
	/// </summary>
	public static readonly float ACCURACY_TO_ATTACK = 1.0f; //敌人触发攻击的精度(偏移角度)

	private Transform _moveTarget;

	//开始对象
	private Transform _startObject;

	//目标
	private Car _moveCar;

    //上一个目标
    private Transform _moveTargetPrevious;

    //上一个发射器
    private Transform _startObjectPrevious; 

    //上个目标Car
    private Car _moveCarPrevious; 
	
	private bool isEndSighting = false; //是否結束追踪用户状态

	private Vector3 initialRotationGreen;

	private Vector3 initialScaleGreen;

	private float sightGreenTimer = 0f;

	private Transform sightGreen;

	private Transform sightRed;
	
	void Awake ()
	{
		sightGreen = transform.Find("SightGreen");

		sightRed = transform.Find("SightRed");

		// Captured so Show can restore rotation and scale after pulse tweens have changed them.
		initialRotationGreen = sightGreen.eulerAngles;
		
		initialScaleGreen = sightGreen.localScale;
		
		sightGreen.gameObject.active = false;
		
		sightRed.gameObject.active = false;
	}


	void Update () 
	{
		// Nothing runs until Show has set all three references; Reset and
		// SetActiveRecursively(false) clear them.
		if(_startObject == null || _moveCar == null || _moveTarget == null)
		{
			return;
		}

		//绿色部分追逐目标状态
		if(_moveTarget != null && !isEndSighting)
		{																				

            Vector3 targetPos = new Vector3(_moveTarget.position.x, sightGreen.position.y, _moveTarget.position.z);
			
			// Moves at 250 units per second in x and z while keeping the marker's height. At 60
			// fps that is about 4.2 per frame, against a snap threshold of about 8.3.
			sightGreen.position = Vector3.MoveTowards(sightGreen.position, targetPos, Time.deltaTime * 250f);
			
			
			float subX = sightGreen.position.x - _moveTarget.position.x;
        	
			float subZ = sightGreen.position.z - _moveTarget.position.z;
			
			float moveDistance = Mathf.Sqrt(Mathf.Pow(subX, 2) + Mathf.Pow(subZ, 2));
			
			
			//把绿色球和目标设置一起
			if(moveDistance < Time.deltaTime * 500f)
			{				
                sightGreen.position = new Vector3(_moveTarget.position.x, sightGreen.position.y, _moveTarget.position.z);
				
				// Parenting the marker to the target keeps it on the target without further
				// movement.
				sightGreen.parent = _moveTarget;
				
				isEndSighting = true;
			}
		}
		
		if(isEndSighting)
		{
			// The green marker's z is used here, which after lock-on is the target's z.
			if(sightGreen.position.z - _startObject.position.z < MAX_TO_ATTACK && sightGreen.position.z - _startObject.position.z > MIN_TO_ATTACK)
			{	
				//显示红色范围	
				if(!sightRed.gameObject.active)
				{
					sightRed.gameObject.SetActiveRecursively(true);
				}
				
				Vector3 currentPositionRed = new Vector3(_startObject.position.x, sightGreen.position.y, sightGreen.position.z);
				
				sightRed.position = currentPositionRed;
				
				//缩放绿色
				if(sightGreenTimer < Global.SIGHT_GREEN_SCALE_TIME)
				{
					sightGreenTimer += Time.deltaTime;
				}
				else
				{
					sightGreenTimer = 0;
					
					GoTweenConfig goTweenConfig = new GoTweenConfig();
					goTweenConfig.vector3Prop("localScale", sightGreen.localScale * 0.5f);
					goTweenConfig.onComplete(delegate(AbstractGoTween c)
					{
						Go.to(sightGreen, Global.SIGHT_GREEN_SCALE_TIME / 2f, new GoTweenConfig().vector3Prop("localScale", sightGreen.localScale / 0.5f));
					});

					Go.to(sightGreen, Global.SIGHT_GREEN_SCALE_TIME / 2f, goTweenConfig);
				}
			}
			else
			{
				if(sightRed.gameObject.active)
				{
					sightRed.gameObject.SetActiveRecursively(false);
					// Pending pulse tweens are stopped only when the red marker goes from shown to
					// hidden.
					Go.killAllTweensWithTarget(sightGreen);
				}
			}

		}
	}

	//开始追踪
	public void Show(Transform startObject, Car endObject)
	{
		// Resets the marker's look and timer, hides red, places green at the start's x and z, and
		// clears the lock so tracking starts over.
		transform.gameObject.active = true;
		
		sightGreen.gameObject.SetActiveRecursively(true);
		
		sightGreen.eulerAngles = initialRotationGreen;
        sightGreen.localScale = initialScaleGreen;
        sightGreenTimer = 0f;

		sightRed.gameObject.SetActiveRecursively(false);
		
		
		_startObject = startObject;

        _moveCar = endObject;

		_moveTarget = endObject.transform;
				
		Vector3 currentPositionGreen = new Vector3(_startObject.position.x, sightGreen.position.y, _startObject.position.z);
		
		sightGreen.position = currentPositionGreen;
		
	
		isEndSighting = false;
	}
	
	public bool isShouldAttacking()
	{
		// Example: a target 0.5 to the side and 100 ahead is attackable; the same target 160 ahead
		// is not.
		if(Mathf.Abs(_moveTarget.position.x - _startObject.position.x) < ACCURACY_TO_ATTACK)
		{
			if(_moveTarget.position.z - _startObject.position.z > MIN_TO_ATTACK)
			{
				if(_moveTarget.position.z - _startObject.position.z < MAX_TO_ATTACK)
				{
					return true;
				}
			}
		}

		return false;
	}
	
	public bool isShouldChangeTarget()
	{
		// True once the target is no more than 0.1 ahead of the start object in z, that is, level
		// with it or behind.
		if(_moveTarget.position.z - _startObject.position.z < 0.1f)
		{
			return true;
		}

		return false;
	}

	public void SetActiveRecursively(bool value)
	{
		gameObject.SetActiveRecursively(value);
		//如果关闭，那么不继续追逐对象
		if (false==value)
		{
			_moveCar=null;
			_moveTarget=null;
			_startObject=null;	
		}
	}

    public Transform MoveTarget
    {
        get { return _moveTarget; }
    }

    public Car MoveTargetCar
    {
        get { return _moveCar; }
    }

    public Transform MoveTargetPrevious
    {
        get { return _moveTargetPrevious; }
    }

    public Car MoveTargetCarPrevious
    {
        get { return _moveCarPrevious; }
    }

	public void Reset()
    {
	    // Tweens are stopped and the marker is reattached to this object first, so it no longer
	    // follows the old target.
	    Go.killAllTweensWithTarget(sightGreen);
	    sightGreen.parent = transform;
        
        sightGreen.gameObject.active = false;
        sightRed.gameObject.active = false;

        // The previous references are replaced only when a full target was set, so a second Reset
        // keeps the last real target.
        if (_moveTarget != null && _startObject != null && _moveCar != null)
        {
            _moveTargetPrevious = _moveTarget;
            _startObjectPrevious = _startObject;
            _moveCarPrevious = _moveCar;
        }

        _moveCar = null;
        _moveTarget = null;
        _startObject = null;
        isEndSighting = false;
	}

}
