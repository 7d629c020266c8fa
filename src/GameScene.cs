/*
 * Builds an endless road out of pooled SceneObject segments and spawns pooled items ahead of the
 * main camera. InitScene sets up the pools once, then places two segments. UpdateGround appends a
 * new segment and disposes the oldest one whenever the camera has passed far enough.
 * GenerateAllItems is time-gated and adds a single item or a coin pattern to list_items, which
 * UpdateItems ticks and ClearRoadItem returns to the pool. The segment sequence, both current
 * segments and the camera transform are static, so they outlive any one GameScene instance.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Utils;

public class GameScene : MonoBehaviour {

	private const int CoinOffset = 20;
	private const int MaxCoinNum = 11;
	private const int MinCoinNum = 5;
	
	private float lastGenItemTime;
	private float nextGenItemTime;

	/// <summary>
	/// sceneIdx is the current segment type and sceneLoop is how many more times it repeats. Both
	/// start at 0 and carry over between runs, because only the segment objects are cleared.
	/// </summary>
	private static int sceneIdx, sceneLoop;

	private static SceneObject activeScene;
	private static SceneObject lastScene;

	public SceneObject[] scenes;

	private static float cameraStartZ;
	
	public readonly List<Item> list_items = new List<Item>();
	private bool isFirstLoad = true;
	
	private static Transform MainCameraTrans;
	
	public GameScene()
	{

	}

	static GameScene _instance = null;
	/// <summary>
	/// Lazily finds the scene component, and Start overwrites the cached value. OnDestroy nulls it,
	/// so a later access searches again instead of returning a destroyed object.
	/// </summary>
	public static GameScene Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GameScene)) as GameScene;
			}
			return _instance;
		}
	} 
	void Start()
	{
		_instance = this;
	}
	void OnDestroy()
	{
		_instance = null;
	}
	
	/// <summary>
	/// Pools are created only on the first call, while segments are reset on every call. GetScene
	/// runs twice: the first call sets activeScene, and the second places the next segment after it
	/// and fills lastScene, which UpdateGround dereferences.
	/// </summary>
	public void InitScene() {
		if (isFirstLoad) {
			isFirstLoad = false;
			foreach (SceneObject scene in scenes) {
				if (scene == null)
				{
					Debug.LogError("secens away hadn't intialized");
				}
				scene.Init();
			}
			NpcCar.Init();

			Item.Init();
		}
		foreach (SceneObject scene in scenes) {
			scene.Reset();
		}
		MainCameraTrans = Camera.main.transform;
		GetScene();
		GetScene();
	}
	
	public void UpdateItems()
	{
		Item item = null;
		// The loop runs backwards because Item.Update can remove the item from list_items while
		// the loop is running.
		for (int i = list_items.Count - 1; i >= 0; i--) {
			item = list_items [i];
			if (item != null)
				item.Update ();
		}
	}
	
		/**
	 * Remove the item collider with lane and car
	 */
	public void RemoveItemCollider()
	{
		foreach(Item item in list_items)
		{
			item.RemoveItemCollider();
		}
	}

    private void GenerateCoins(Vector3 pos)
    {
        // The integer Random.Range excludes its max, so 5 to 10 rows are made. There are three
        // patterns: 30% a middle-lane line, 30% the two outer lanes, and 40% all three lanes. Each
        // row is advanced 20 before it is placed, so 5 rows from z 100 land at 120, 140, 160, 180
        // and 200.
        int numOfCoins = Random.Range(MinCoinNum, MaxCoinNum);
        float pierCoinRandom = Random.Range(0f, 1f);
        if (pierCoinRandom <= 0.3f)
        {
            while (numOfCoins-- > 0)
            {
				pos.z += CoinOffset;
                pos.x = Global.RANDOM_OBJ_POSX[1];
				pos.y = -1.5f;
				GenerateItems(Item.TYPE_COIN, pos);
            }
        }
        else if (pierCoinRandom <= 0.6f)
        {
            while (numOfCoins-- > 0)
            {
				pos.z += CoinOffset;
                pos.x = Global.RANDOM_OBJ_POSX[0];
				pos.y = -1.5f;
			   	GenerateItems(Item.TYPE_COIN, pos);
			   
			   	pos.x = Global.RANDOM_OBJ_POSX[2];
			   	GenerateItems(Item.TYPE_COIN, pos);
			}
		}
		else
		{
			while (numOfCoins-- > 0)
			{
				pos.z += CoinOffset;
				pos.x = Global.RANDOM_OBJ_POSX[0];
				pos.y = -1.5f;
			   	GenerateItems(Item.TYPE_COIN, pos);
			   	
			   	pos.x = Global.RANDOM_OBJ_POSX[1];
			   	GenerateItems(Item.TYPE_COIN, pos);
			   
			   	pos.x = Global.RANDOM_OBJ_POSX[2];
			   	GenerateItems(Item.TYPE_COIN, pos);
			}
		}
	}
	
	/// <summary>
	/// CreateInstance returns null when that type's pool is empty, and the item is then just not
	/// spawned.
	/// </summary>
	private void GenerateItems(int type, Vector3 pos)
	{
		Item item = Item.CreateInstance(type, pos);
		if(item != null)
		   	list_items.Add(item);
	}
	
	public List<Item> GetItem(int _type)
	{
		List<Item> list_item = new List<Item>();
		for(int i=0; i<list_items.Count; i++)
		{
			if(list_items[i].Type == _type)
				list_item.Add(list_items[i]);
		}
		return list_item;
	}

	public void GenerateAllItems()
	{
		// A spawn happens only after a random delay drawn from GENERATE_ITEM_TIMESETP has elapsed
		// since the last spawn. The next delay is drawn at that point.
		if(Time.time - lastGenItemTime > nextGenItemTime)
		{
			nextGenItemTime = Random.Range(Global.GENERATE_ITEM_TIMESETP [0], Global.GENERATE_ITEM_TIMESETP [1]);
			lastGenItemTime = Time.time;
			
			float randomIndex = Random.Range(0f, 1f);
			int index = 0;
			// GENERATE_ITEM_RATE is read as ascending cumulative thresholds, and the index of the
			// first one reached becomes the item type. With thresholds {0.5, 0.8, 1}, a roll of
			// 0.6 gives type 1. If no threshold is reached, index ends equal to the array length.
			for(index=0; index < Global.GENERATE_ITEM_RATE.Length; index++)
			{
				if(randomIndex <= Global.GENERATE_ITEM_RATE[index])
					break;
			}
			randomIndex = Random.Range(0f, 1f);
			Vector3 vec_item = Vector3.zero;
			// The lane is chosen 30/30/40, and the spawn point sits GENERATE_ITEM_DIS ahead of the
			// camera.
			if(randomIndex <= 0.3f)
			{
				vec_item = new Vector3( Global.RANDOM_OBJ_POSX[0], 0, MainCameraTrans.position.z + Global.GENERATE_ITEM_DIS);
			}
			else if(randomIndex <= 0.6f)
			{
				vec_item = new Vector3( Global.RANDOM_OBJ_POSX[1], 0, MainCameraTrans.position.z + Global.GENERATE_ITEM_DIS);
			}
			else
			{
				vec_item = new Vector3( Global.RANDOM_OBJ_POSX[2], 0, MainCameraTrans.position.z + Global.GENERATE_ITEM_DIS);
			}

			if (index == Item.TYPE_COIN) 
			{
				GenerateCoins (vec_item);
			}
			else 
			{
				GenerateItems (index, vec_item);
			}
		}
	}

	public static GameObject LoadGameObject(string _name)
	{
		var res = Resources.Load(_name);
		var gob = res == null ? null : Instantiate(res) as GameObject;
		if(gob == null)
			Debug.LogError("The gameObject " + _name + " doesn't exist in the Resource fold, please check the resource.");
		return gob;
	}
	
	void GetScene()
	{
		// This picks the next segment type. While loops remain, a valid type other than 4 repeats.
		// Type 1 is followed by 4, and 4 is always followed by 0. Type 3 goes to 2 half the time
		// and otherwise to any type.
		if (sceneLoop > 0
		    && sceneIdx != 4
		    && sceneIdx >= 0
		    && sceneIdx < Global.MAX_SCENE_NUM) {
			sceneLoop--;
		} else if(sceneIdx == 1) {
			sceneIdx = 4;
			sceneLoop = 0;
		} else if(sceneIdx == 4) {
			sceneIdx = 0;
			// The int Random.Range excludes its max, so this always gives MIN_SCENE_LOOP.
			sceneLoop = Random.Range(Global.MIN_SCENE_LOOP, Global.MAX_SCENE_LOOP);
		} else if(sceneIdx == 3) {
			if (Random.Range (0f, 1f) < 0.5f) {
				sceneIdx = 2;
			} else {
				sceneIdx = Random.Range (0, Global.MAX_SCENE_NUM);
			}
			sceneLoop = Random.Range(Global.MIN_SCENE_LOOP, Global.MAX_SCENE_LOOP);
		} else {
			// This branch never starts with sceneIdx 3, so a draw of 2 is always rejected. Type 2
			// is therefore entered only right after type 3.
			while(true) {
				int newsSceneIdx = Random.Range(0, Global.MAX_SCENE_NUM);
				if (newsSceneIdx == 2 && sceneIdx != 3)
					continue;
				sceneIdx = newsSceneIdx;
				break;
			}
			sceneLoop = Random.Range(Global.MIN_SCENE_LOOP, Global.MAX_SCENE_LOOP);
		}
		
		
		if (lastScene != null) {
			lastScene.Dispose();
		}
		SceneObject obj = SafeObjPool<SceneObject>.Get(Global.P_SCENE + sceneIdx);

		var objSelf = obj.gameObject;
		var trans = objSelf.transform;
		var pos = trans.position;
		
		if (activeScene != null)
		{
			// The new segment starts 1.5 units before the active one ends. An active segment at z
			// 200 with Width 100 places the new one at 298.5.
			trans.position = new Vector3(pos.x, pos.y, activeScene.transform.position.z + activeScene.Width - 1.5f);
		}
		
		trans.parent = transform;
		
		objSelf.SetActiveRecursively(true);

		lastScene = activeScene;
		activeScene = obj;

		// Rain stops while either of the two current segments is type 3.
		if(activeScene.idx == 3 ||
		   (lastScene != null && lastScene.idx == 3))
			Game.rain.emit = false;
		else
			Game.rain.emit = true;
		
		cameraStartZ = MainCameraTrans.position.z;
	}
	
	public void UpdateGround()
	{
		// With lastScene at z 0, Width 100 and an initial camera z of -10, a new segment is
		// requested once the camera reaches z 120.
		if (MainCameraTrans.position.z - lastScene.transform.position.z 
		    >= (lastScene.Width + Game.camera_initialPos.z + 30)) {
			GetScene();
		}
	}
	
	public void ClearRoadItem()
	{
		// The box collider is re-added in case RemoveItemCollider destroyed it. Each item is then
		// reset to its type's recorded start position and deactivated, which returns its object to
		// the item pool.
		for(int i=0; i<list_items.Count; i++)
		{
			Item item = list_items[i];
			var collider = item.GetComponent<BoxCollider>();
			if (collider == null)
				item.AddComponent<BoxCollider>();
			item.transform.position = list_items[i].ItemInitPosition;
			item.SetActiveRecursively(false, true);
		}
		list_items.Clear();
	}

	void ClearGround()
	{
		SceneObject[] objs = GetComponentsInChildren<SceneObject>();
		foreach(SceneObject obj in objs)
			obj.Dispose();
		// Nulling activeScene makes the next GetScene keep the new segment at its pooled position
		// instead of chaining it.
		activeScene = null;
	}

	public void DestroyGameScene()
	{
		// Resetting the timer makes the next item spawn wait a full random delay from now.
		lastGenItemTime = Time.time;
		ClearGround();
		ClearRoadItem();
	}
}
