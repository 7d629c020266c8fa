/*
 * Traffic cars drawn from per-type pools. Init preloads four inactive copies of each NPC_CAR_NAME
 * entry, and deactivating a car returns its object to that pool. GenerateNpcCars throttles
 * spawning, picks a type, and places a pooled car in a random lane ahead of the player's car.
 */
using UnityEngine;
using NorvaDex.Utils;

public class NpcCar : Car
{
	private static float _lastGenerateTime = 0;
    private NpcCar(int type, Transform trans): base(type, trans) 
    {

    }
	public override void SetActiveRecursively (bool value, bool recursively = true)
    {
        if (transform)
        {
            base.SetActiveRecursively (value, true);
			if (!value) {
				SafeObjPool<GameObject>.Add(Global.P_CAR + Type, transform.gameObject);
			}
        }
    }

    private static NpcCar CreateInstance(int type) {
        var obj = SafeObjPool<GameObject>.Get(Global.P_CAR + type);
        if (obj == null)
            return null;
        return new NpcCar(type, obj.transform);
    }

    public static void Init() {
        string[] names = Global.NPC_CAR_NAME;
        for (int i = 0; i < names.Length; i++)
        {
            int type = Global.P_CAR + i;
            SafeObjPool<GameObject>.Init(type, 4, false);
            for (var j = 0; j < 4; j++)
            {
                var obj = GameScene.LoadGameObject(names[i]);
                obj.SetActiveRecursively(false);
                SafeObjPool<GameObject>.Add(type, obj);
            }
        }
    }

    public static void GenerateNpcCars()
    {
		// _lastGenerateTime is static and shared by all cars. A spawn is skipped when the interval
		// has not yet elapsed or when more than maxNpcCarNum cars are active.
		if (Time.time - _lastGenerateTime < Global.GENERATE_NPCCAR_INTERVAL || activeCars.Count > Global.maxNpcCarNum)
			return;
		int index = 0;
		float probability = Random.Range(0f, 1f);
		// The probabilities are read as ascending cumulative thresholds. A roll above all of them
		// leaves index at 0.
		for(var i=0; i<Global.NPC_CAR_PRODUCE_PROBABILITY.Length; i++)
		{
			if(probability < Global.NPC_CAR_PRODUCE_PROBABILITY[i])
			{
				index = i;
				break;
			}
		}

		var newCar = CreateInstance(index);
		// An empty pool skips this attempt without updating the timer, so the next call tries
		// again.
		if (newCar == null)
			return;
        newCar.Speed = Random.Range(Global.NPC_CAR_SPEED[0], Global.NPC_CAR_SPEED[1]);
        newCar.SetX(Global.RANDOM_OBJ_POSX[Random.Range(0, Global.RANDOM_OBJ_POSX.Length)], false);
		newCar.SetY(originPosY[newCar.transform.name], false);
		
		var pos_z = Game.mycar_transform.position.z + Global.GENERATE_NPCCAR_DIS;
        // The car is placed GENERATE_NPCCAR_DIS plus a random NPC_CAR_SPACE gap ahead of the
        // player's car.
        newCar.SetZ(pos_z + Random.Range(Global.NPC_CAR_SPACE[0], Global.NPC_CAR_SPACE[1]), false);

		_lastGenerateTime = Time.time;
    }

}
