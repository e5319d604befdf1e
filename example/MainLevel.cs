using System.Collections.Generic;
using ProgressBar;
using UnityEngine;

/// <summary>
/// MainLevel built in code as its scene would hold it, fields set as the inspector would; art is
/// blank placeholders. The start screen must have saved the mode before the first frame. The
/// Player drives along z from 0, the AI car beside it at x 4; the cars' colliders are triggers,
/// so what they touch reaches PowerManager.OnTriggerEnter.
/// </summary>
public class MainLevel
{
    public readonly GameObject vrHead, player, aiCar, flyingMissile;
    public readonly PowerManager playerPower, aiPower;
    public readonly RCCUIController gas, brake;
    public readonly Dictionary<string, GameObject> pickups = new Dictionary<string, GameObject>();

    public MainLevel()
    {
        var camera = Obj("Main Camera", null, new Vector3(0, 2, -6));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<StereoController>();
        Obj("CardboardHead", camera.transform, camera.transform.position).AddComponent<CardboardHead>();
        vrHead = Obj("VR_Head", null, new Vector3(0, 1, 0));
        vrHead.AddComponent<HeadMove>();

        brake = Obj("Brake").AddComponent<RCCUIController>();
        // Woken last, so it is RCCUIController.instance, which SetPlayerPos presses.
        gas = Obj("Gas").AddComponent<RCCUIController>();
        var race = Obj("CarRace").AddComponent<CarRace>();
        race.gas = gas.gameObject;
        race.brake = brake.gameObject;
        race.im1 = Obj("Instruction1");
        race.im2 = Obj("Instruction2");

        playerPower = Car<ShootPlayer>("Player", Vector3.zero);
        player = playerPower.gameObject;
        playerPower.isPlayer = true;
        playerPower.simplePBar = Obj("SimpleBar", null, Vector3.zero, false);
        playerPower.simplePBar.AddComponent<ProgressBarBehaviour>();
        playerPower.vrPBar = Obj("VRBar", null, Vector3.zero, false);
        playerPower.vrPBar.AddComponent<ProgressBarBehaviour>();
        race.con = player.GetComponent<RCCCarControllerV2>();
        aiPower = Car<ShootEnemy>("AICar", new Vector3(4, 0, 30));
        aiCar = aiPower.gameObject;
        aiCar.GetComponent<RCCCarControllerV2>().gasInput = 1;

        var power = Obj("Power");
        power.tag = "Power";
        foreach (var (name, z) in new[] { ("SimpleGun", 20), ("coin", 60), ("Missile", 170), ("Safe", 200), ("Laser", 320) })
        {
            var pickup = pickups[name] = Obj(name, power.transform, new Vector3(0, 0, z));
            pickup.AddComponent<Rotate>();
            pickup.AddComponent<BoxCollider>().isTrigger = true;
        }
        pickups["coin"].tag = "coin";
        playerPower.missilePower = aiPower.missilePower = pickups["Missile"];

        Pool<PoolBulletsPlayer>("PlayerBullet");
        Pool<PoolBulletsEnemy>("EnemyBullet");
        flyingMissile = Obj("FlyingMissile", null, Vector3.zero, false);
        Obj("MissileManager").AddComponent<MissileManager>().missile = flyingMissile;
        Obj("SetPlayerPos", null, new Vector3(0, 0, 100)).AddComponent<SetPlayerPos>();
        var track = Obj("Waypoints").AddComponent<RCCAIWaypointsContainer>();
        for (int z = 0; z <= 300; z += 25)
        {
            var waypoint = Obj("Waypoint", track.transform, new Vector3(0, 0, z));
            waypoint.transform.eulerAngles = new Vector3(0, 10, 0);
            track.waypoints.Add(waypoint.transform);
        }
        Obj("CrossHair").AddComponent<DrawCrossHair>().texture2D = new Texture2D(50, 50);
        Obj("GameQuit").AddComponent<GameQuit>();
    }

    static GameObject Obj(string name, Transform parent = null, Vector3 at = default, bool active = true)
    {
        var obj = new GameObject(name);
        obj.transform.position = at;
        obj.transform.parent = parent;
        obj.SetActive(active);
        return obj;
    }

    static PowerManager Car<TShoot>(string name, Vector3 at) where TShoot : Component, new()
    {
        var car = Obj(name, null, at);
        car.tag = "MissileTarget";
        var body = car.AddComponent<BoxCollider>();
        body.size = new Vector3(2, 1, 4);
        body.isTrigger = true;
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<StartPos>();
        var power = car.AddComponent<PowerManager>();
        power.gun = Obj("Gun", car.transform, at + Vector3.up, false);
        power.gun.AddComponent<TShoot>();
        power.laser = Obj("LaserBeam", car.transform, at + Vector3.up, false);
        power.missile = Obj("CarMissile", car.transform, at + Vector3.up, false);
        power.shield = Obj("Shield", car.transform, at, false);
        power.blast = Obj("Blast", car.transform, at).AddComponent<ParticleSystem>();
        power.firingPoint = Obj("FiringPoint", car.transform, at + new Vector3(0, 1, 2)).transform;
        return power;
    }

    static void Pool<T>(string bulletTag) where T : PoolBullets<T>, new()
    {
        var bullet = Obj(bulletTag, null, Vector3.zero, false);
        bullet.tag = bulletTag;
        Obj(typeof(T).Name).AddComponent<T>().pooledObject = bullet;
    }
}
