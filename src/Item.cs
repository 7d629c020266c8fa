/*
 * Wraps a pooled GameObject as a road item: a coin, magnet, hiding, life or obstacle piece.
 * CreateInstance takes an object from the pool for the type, and the constructor places it in the
 * given lane and z, restores the type's recorded height and rotation, activates it and picks its
 * collider. Update spins the item and, while the magnet is showing, pulls it toward the target set
 * by MoveTo until it is collected. Deactivating through SetActiveRecursively(false) kills its
 * tweens and puts the object back into its pool. Init fills one pool per ITEM_NAME entry, so item
 * type numbers follow that array's order.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Utils;

public class Item : DeObject
{
    /// <summary>
    /// Baseline transform per item type, shared by every instance and recorded from the first
    /// pooled object of that type. It is indexed by type, so the type must be below
    /// ITEM_NAME.Length.
    /// </summary>
    private static Vector3[] InitPositions = new Vector3[Global.ITEM_NAME.Length];
    private static Vector3[] InitEulerAngles = new Vector3[Global.ITEM_NAME.Length];

    public Vector3 ItemInitPosition
    {
        get
        {
            return InitPositions[Type];
        }
    }

    public const int ITEM_STATE_IDLE = 0;
    public const int ITEM_STATE_MOVING = 1;
    public const int TYPE_COIN = Global.ITEM_COIN, TYPE_MAGNET = Global.ITEM_MAGNET, TYPE_HIDING = Global.ITEM_HIDING, TYPE_LIFE = Global.ITEM_LIFE;
    public int Type;
    private float item_rotate_angle;
    private bool _isMoving;
    private Transform _moveTarget;
    public bool isMoving
    {
        get
        {
            return _isMoving;
        }
    }

    const float rotate_speed = 3f;

    const float moving_speed = 90f;
    public Collider collider;
    private Item(int type, Vector3 pos, Transform trans) : base(trans)
    {
        Type = type;
		_isMoving = false;
        _moveTarget = null;
		// Vector3.zero marks an unrecorded type. A type whose pooled object sits exactly at the
		// origin is recorded again on every creation. Only x and z come from pos, and y always
		// comes from the baseline.
		if(InitPositions [type] == Vector3.zero)
		{
			InitPositions[type] = trans.position;
			InitEulerAngles[type] = trans.eulerAngles;
		}
        transform.position = new Vector3( pos.x, InitPositions [type].y, pos.z );
        transform.eulerAngles = InitEulerAngles [type];
        SetActiveRecursively(true, true);

        // A BoxCollider is preferred, with MeshCollider as the fallback. HitTest uses the chosen
        // collider's world bounds.
        collider = transform.GetComponent<BoxCollider>();
        
        if( collider == null)
        {
            collider = transform.GetComponent<MeshCollider>();
        }

        if(collider == null)
            Debug.LogError("item hadn't band collier");

        // Both obstacle types bob: localPosition.y ping-pongs toward 0 every 0.5 seconds.
        if (type == Global.ITEM_OBSTACLEH)
        {
            ShockCar (trans, 0f, 0.5f);
        } 
        else if (type == Global.ITEM_OBSTACLEV)
        {
            ShockCar(trans, 0f, 0.5f);
        }
	}

    public void ShockCar(Transform transCar, float y, float duration)
    {
		GoTweenConfig _tweenConfig = new GoTweenConfig();
		// -1 iterations loop the tween forever, so it runs until the deactivation path kills every
		// tween on this transform.
		_tweenConfig.setIterations(-1, GoLoopType.PingPong); 
		_tweenConfig.vector3YProp("localPosition", y, false); 
		Go.to(transCar, duration, _tweenConfig);
	}

    public override void SetActiveRecursively (bool value, bool recursively = true)
    {
        base.SetActiveRecursively (value, recursively);
		// Returning the object to the pool happens only on deactivation. The tweens are killed
		// first, so a reused object does not keep bobbing.
		if (!value) {
			Go.killAllTweensWithTarget(transform);
			SafeObjPool<GameObject>.Add(Global.P_ITEM + Type, transform.gameObject);
		}
    }

    public bool HitTest(Bounds bounds)
    {
        return collider.bounds.Intersects(bounds);
    }

    public void MoveTo(Transform target)
    {
        if (transform == null)
            return;
        _moveTarget = target;
        _isMoving = true;
    }

    public void Update()
    {
        if(transform ==null)
            return ;

        if (Global.isShowMagnet && _moveTarget != null)
        {
            Vector3 target = _moveTarget.position;
            // Within 6 units of the magnet target, the coin is collected: it is deactivated and
            // removed from the live list.
            if (Mathf.Abs(target.z - transform.position.z) < 6)
            {
				if(LocalDB.soundOff == false)
					SoundManager.PlaySound(6);
                _moveTarget = null;
				Effects.Show(Effects.COIN, transform.position, new object[]{5});
				SetActiveRecursively(false, true);

				GameScene.Instance.list_items.Remove(this);
                return;
			}
            // The item is aimed 5 units past the target and moves at up to 90 units per second, so
            // it closes in before the collection check fires.
            target.z += 5;
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * moving_speed);
        }

        // The spin is 3 degrees per Update call and resets to 0 after passing 360. Setting
        // eulerAngles directly leaves only the y rotation.
        item_rotate_angle += rotate_speed;
        if (item_rotate_angle > 360.0f)
        {
            item_rotate_angle = 0;
        }
        transform.eulerAngles = new Vector3(0, item_rotate_angle, 0);
    }
    
    public void RemoveItemCollider()
    {
        if(transform != null)
        {
			BoxCollider boxCollier = transform.GetComponent<BoxCollider>();
            if(boxCollier)
               GameObject.Destroy(boxCollier);
        }
    }

    public override void Dispose()
    {
        // Nulling the transform makes later Update, MoveTo and Dispose calls do nothing, so the
        // object is pooled only once.
        if (transform)
        {
            SetActiveRecursively(false, true);
            transform = null;
        }
    }

    /// <summary>
    /// For each item name this creates a pool of P_SIZE_ITEM[i] slots and preloads that many
    /// inactive instances from Resources.
    /// </summary>
    public static void Init() {
        string[] names = Global.ITEM_NAME;
        for (int i = 0; i < names.Length; i++) {
            int type = Global.P_ITEM + i;
            int size = Global.P_SIZE_ITEM[i];
            SafeObjPool<GameObject>.Init(type, size, false);
            for (int j = 0; j < size; j++) {
                var obj = GameScene.LoadGameObject(names[i]);
                obj.SetActiveRecursively(false);
                SafeObjPool<GameObject>.Add(type, obj);
            }
        }
    }

    public static Item CreateInstance(int type, Vector3 pos) {
        var obj = SafeObjPool<GameObject>.Get(Global.P_ITEM + type);
        if (obj == null) {
            return null;
        }
        return new Item(type, pos, obj.transform);
    }
}
