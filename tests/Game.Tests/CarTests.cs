using System.Linq;
using UnityEngine;
using Xunit;

// Car's dodge and crash rules, driven as Game drives them each frame (Car.UpdateActiveCars).
public class CarTests
{
    // A plain NPC boat of type 0 with the placeholder's collider.
    internal sealed class Boat : Car
    {
        public Boat(string name, float x, float z, float speed) : base(0, Make(name, x, z, new Vector3(2, 2, 5))) { Speed = speed; }
    }

    static Transform Make(string name, float x, float z, Vector3 size)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, z);
        g.AddComponent<BoxCollider>().size = size;
        return g.transform;
    }

    static void Start()
    {
        InProcess.Boot();
        new GameObject("GameScene").AddComponent<GameScene>();   // no obstacles on the water
        Car.ClearActiveCars();
    }

    static void Update(int times) { for (int i = 0; i < times; i++) Car.UpdateActiveCars(-10000); }

    [Fact]
    public void BoatDodgesOnlyANormalBoatAheadInItsLaneTowardsTheCentre()
    {
        Start();
        Boat a = new Boat("dodgeA", -4, 0, 50), b = new Boat("dodgeB", -4, 20, 50);       // b 20 ahead: alarm (30)
        Boat c = new Boat("dodgeC", 4, 200, 50), d = new Boat("dodgeD", 4, 225, 50);     // from the right lane
        Boat e = new Boat("dodgeE", 0, 500, 50), f = new Boat("dodgeF", 0, 510, 50);      // already in the centre
        Boat g = new Boat("dodgeG", 4, 1000, 50), h = new Boat("dodgeH", 4, 1040, 50);    // 40 ahead: too far
        Update(11);   // one update sees the boat ahead, ten turn: 0.1 a step, 2% slower a step, speed kept
        Assert.Equal(-3f, a.GetX(false), 2);
        Assert.Equal(3f, c.GetX(false), 2);
        Assert.Equal(50 * Mathf.Pow(0.98f, 10), a.Speed, 2);
        Update(50);
        Assert.Equal(new[] { 0f, 0f }, new[] { a.GetX(false), c.GetX(false) });   // stop at the centre bound
        Assert.InRange(a.Speed, Global.NPC_CAR_SPEED[0], Global.NPC_CAR_SPEED[1]);   // then a new speed
        Assert.Contains(e.GetX(false), new[] { -4f, 4f });
        Assert.Equal(new[] { -4f, 4f, 0f, 4f, 4f }, new[] { b, d, f, g, h }.Select(o => o.GetX(false)));
        Car.ClearActiveCars();
    }

    [Fact]
    public void CrashRulesHitOnlyUncrashedBoatsSwapSpeedsAndRecycleBehind()
    {
        Start();
        GameObject me = new GameObject("me");
        me.transform.position = new Vector3(0, 0, 100);
        Collider mine = me.AddComponent<CapsuleCollider>();
        mine.size = new Vector3(1.5f, 1.5f, 6);
        Boat crashed = new Boat("crashA", 0, 103, 50), beside = new Boat("crashB", 4, 100, 60);
        crashed.IsCollider = true;   // crashed into the police boat: no hit on the player
        Assert.False(Car.HitTestWithActiveCars(mine));
        beside.SetX(0, false);
        Assert.True(Car.HitTestWithActiveCars(mine));
        // Then every active boat gets physics, of its type's mass.
        Assert.All(new[] { crashed, beside }, o => Assert.Equal(Global.NPC_CAR_MASS[0], o.GetComponent<Rigidbody>().mass));

        Boat p = new Boat("swapP", -4, 300, 50), q = new Boat("swapQ", -4, 303, 60), r = new Boat("swapR", 4, 300, 55);
        Car.DealCollitionWithOtherNpcCar();
        Assert.Equal(new[] { 60f, 50f, 55f }, new[] { p.Speed, q.Speed, r.Speed });

        GameObject gone = crashed.transform.gameObject;
        Car.UpdateActiveCars(200);   // the boats at z <= 200 are behind: recycled
        Player.Run("frames 1");
        Assert.Null(crashed.transform);
        Assert.False(gone.active);
        Assert.False(gone.GetComponent<BoxCollider>().enabled);
        Assert.Null(gone.GetComponent<Rigidbody>());
        Assert.True(p.GetZ(false) > 300);
        Car.ClearActiveCars();
    }

    [Fact]
    public void PoliceBoatCountsOneWreckPerCrashAndWaitsTenSecondsAfterClearing()
    {
        Start();
        int wrecks = LocalDB.destroyPoliceCarNum;
        Transform mine = Game.mycar_transform;
        Game.mycar_transform = new GameObject("me").transform;
        try
        {
            Transform t = Make("TestPolice", 0, 0, new Vector3(2, 2, 3));
            t.gameObject.AddComponent<AudioSource>();
            PoliceCar police = new PoliceCar(t);
            police.LastDeactiveTime = Time.time - 10;
            police.Active();
            Assert.True(t.gameObject.active);
            Assert.InRange(police.GetZ(false), 430, 600);   // 400 ahead of the player plus a gap

            // Level with the player, 15 ahead after an overtake, it stays level until the player is 10 ahead of it.
            police.state = 5;   // ST_OVERHEAD
            Game.mycar_transform.position = new Vector3(police.GetX(false), 0, police.GetZ(false) - 15);
            Update(1);
            Assert.Equal(5, police.state);
            Game.mycar_transform.position = new Vector3(police.GetX(false), 0, police.GetZ(false) + 11);
            Update(1);
            Assert.Equal(3, police.state);   // ST_CHASE
            Game.mycar_transform.position = Vector3.zero;
            police.state = 0;   // ST_NORMAL

            Boat victim = new Boat("victim", police.GetX(false), police.GetZ(false) + 1, 50);
            Update(3);
            Assert.Equal(wrecks + 1, LocalDB.destroyPoliceCarNum);
            Assert.True(police.IsCollider && victim.IsCollider);
            Assert.Equal(0f, victim.Speed);
            Assert.NotNull(t.GetComponent<Rigidbody>());

            Player.Run("frames 130");   // crashed boats slow down for 3 s, then are cleared
            Assert.False(t.gameObject.active);
            Assert.Null(victim.transform);
            Player.Run("frames 320");   // 8.25 s after clearing
            police.Active();
            Assert.False(t.gameObject.active);
            Player.Run("frames 80");
            police.Active();
            Assert.True(t.gameObject.active);
        }
        finally
        {
            Car.ClearActiveCars();
            LocalDB.destroyPoliceCarNum = wrecks;
            Game.mycar_transform = mine;
        }
    }
}
