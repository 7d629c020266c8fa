// Blank placeholder prefabs standing in for the game's art: what Resources.Load returns, with the
// children and colliders that the scripts use. Lanes lie at x = -4, 0, 4, the banks at -5.5 and 5.5.
using UnityEngine;

public static class Prefabs
{
    static GameObject Make<T>(string name, Vector3 size, float y = 0, float z = 0) where T : Collider
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(0, y, z);
        go.AddComponent<T>().size = size;
        return go;
    }

    public static void Register()
    {
        Shader solid = Shader.Find("iPhone/SolidTexture");
        // A boat 6 long, 15 ahead of the race camera: at top speed (250 a second, 6.25 a frame) it
        // cannot skip a coin.
        for (int i = 1; i <= Global.TOTAL_CAR; i++)
        {
            GameObject boat = Make<CapsuleCollider>("Boat" + i, new Vector3(1.5f, 1.5f, 6), 0, 15);
            boat.AddComponent<Rigidbody>();
            foreach (string part in new[] { "water", "Boat" })
            {
                GameObject child = new GameObject(part);
                child.transform.parent = boat.transform;
                child.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(solid) };
            }
            PlayerLoop.RegisterPrefab("Boats/PlayerBoats/Boat" + i, boat);
        }
        for (int i = 1; i <= Global.NPC_CAR_TYPE; i++) PlayerLoop.RegisterPrefab("Boats/NPCBoats/NPCBoat" + i, Make<BoxCollider>("NPCBoat" + i, new Vector3(2, 2, 5)));
        foreach (string item in Global.ITEM_NAME) PlayerLoop.RegisterPrefab(item, Make<BoxCollider>(item.Substring(5), new Vector3(2, 2, 2), 0.5f));
        // Width (its z size) 3, as PoliceCar takes it.
        GameObject police = Make<BoxCollider>("PoliceCar", new Vector3(2, 2, 3));
        police.AddComponent<AudioSource>();
        PlayerLoop.RegisterPrefab(Global.POLICE_CAR, police);
        GameObject line = new GameObject("LineSegObj");
        line.AddComponent<LineRenderer>();
        PlayerLoop.RegisterPrefab("TouchLine/LineSegObj", line);
    }
}
