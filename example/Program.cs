using System;
using UnityEngine;

/// <summary>
/// The example. It does the host's part: it builds a small scene from the game's classes, runs five
/// seconds of frames through the stand-in for Unity and prints what the classes did. The tests
/// build their scenes from the same parts.
/// </summary>
public static class Program {
    /// <summary>
    /// The layer of the towers, the one that the repair tower heals.
    /// </summary>
    public const int towerLayer = 8;

    public static void Main() {
        GameLogic gameLogic = Program.NewScene();
        gameLogic.numTowers = 2;
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        repair._startrate = 1F;
        TowerLogicRadar radar = Program.RadarTower(new Vector3(3F, 0F, 0F));
        radar._startrate = 2F;
        Program.LaunchPoint(new Vector3(20F, 5F, 0F));
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(8F, 0F, 6F);
        myFollower follower = new GameObject("Enemy").AddComponent<myFollower>();
        follower.target = target.transform;
        // Forty frames of 0.125 s make five seconds of scene time.
        for (int frame = 1; frame <= 40; frame++) {
            Scene.Step(0.125F);
            if (frame == 1) {
                // Runs after the first Step, so every behaviour built above has already had its
                // Start.
                radar.ApplyDamage(30);
                Console.WriteLine("The radar tower takes 30 damage: health {0}.", radar._health);
            }
            if (frame == 20) {
                // Destroy only queues the object: it is marked destroyed and removed at the end of
                // the next Step, so the follower still sees its target during frame 21.
                UnityEngine.Object.Destroy(target);
                Console.WriteLine("The follower's target is destroyed.");
            }
            // Every fourth frame prints, at 0.50 s, 1.00 s and so on up to 5.00 s. The fighter
            // count skips inactive objects, so the fighter prefab itself is never counted.
            if ((frame % 4) == 0) {
                Vector3 position = follower.transform.position;
                Console.WriteLine("{0,5:0.00} s: radar health {1}, fighters {2}, follower {3}", (frame * 0.125F), radar._health, GameObject.FindGameObjectsWithTag("fighter").Length, ((bool)follower ? string.Format("at ({0:0.00}, {1:0.00}, {2:0.00})", position.x, position.y, position.z) : "gone"));
            }
        }
        Console.WriteLine("GameLogic: numUpgrades {0}, enemiesSucceded {1}", gameLogic.numUpgrades, gameLogic.enemiesSucceded);
    }

    /// <summary>
    /// A scene with a camera looking down and the "_GameLogic" object.
    /// </summary>
    public static GameLogic NewScene() {
        GameObject camera = new GameObject("Main Camera");
        // Camera.main looks the camera up by this tag.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0F, 10F, 0F);
        camera.transform.rotation = Quaternion.Euler(new Vector3(90F, 0F, 0F));
        camera.AddComponent<Camera>();
        return new GameObject("_GameLogic").AddComponent<GameLogic>();
    }

    /// <summary>
    /// A prefab is an inactive object that Instantiate copies.
    /// </summary>
    public static GameObject Prefab(string name) {
        GameObject prefab = new GameObject(name);
        // While inactive, it gets no Start or Update, and Find, FindGameObjectsWithTag and
        // OverlapSphere skip it. The copy that Instantiate makes is built active.
        prefab.active = false;
        return prefab;
    }

    public static void LaunchPoint(Vector3 position) {
        GameObject launchPoint = new GameObject("Launch point");
        launchPoint.tag = "fighterLaunch";
        launchPoint.transform.position = position;
    }

    public static TowerLogicHealth RepairTower(Vector3 position) {
        TowerLogicHealth repair = Program.Tower<TowerLogicHealth>("Repair tower", position);
        repair.radius_object = new GameObject("Radius ring").transform;
        repair._myShootFrom = repair.transform;
        repair._myProjectile = Program.Prefab("Repair shot").AddComponent<HealthLogic>().transform;
        repair.myShootAudio = new AudioClip();
        // The mask is 1 << 8 = 256. OverlapSphere keeps an object when the mask ANDed with 1 <<
        // its layer is nonzero, so only layer-8 objects such as the towers match.
        repair.targetMask = (1 << Program.towerLayer);
        repair.radiusCosts = new int[] {20, 30};
        return repair;
    }

    public static TowerLogicRadar RadarTower(Vector3 position) {
        TowerLogicRadar radar = Program.Tower<TowerLogicRadar>("Radar tower", position);
        radar._myTurret = new GameObject("Turret");
        GameObject fighter = Program.Prefab("Fighter");
        fighter.tag = "fighter";
        fighter.AddComponent<FighterLogic>();
        fighter.AddComponent<Rigidbody>();
        radar.myFighter = fighter.transform;
        return radar;
    }

    /// <summary>
    /// The parts that both kinds of tower have.
    /// </summary>
    private static T Tower<T>(string name, Vector3 position) where T : MonoBehaviour, new() {
        GameObject tower = new GameObject(name);
        tower.layer = Program.towerLayer;
        tower.transform.position = position;
        tower.AddComponent<Collider>();
        tower.AddComponent<AudioSource>();
        // dynamic lets the fields that both tower types declare be set by name, though T is known
        // only as a MonoBehaviour. A missing field throws at run time.
        dynamic logic = tower.AddComponent<T>();
        logic._name = name;
        logic.mySelection = new GameObject(name + " selection");
        logic.myHealthImages = new Texture2D[10];
        for (int i = 0; i < 10; i++) {
            logic.myHealthImages[i] = new Texture2D();
        }
        logic.mySmoke = new GameObject(name + " smoke").AddComponent<ParticleEmitter>();
        logic.myScorch = Program.Prefab("Scorch").transform;
        logic.myScorchParent = new GameObject("Scorches").transform;
        logic.myBigExplosion = Program.Prefab("Explosion").transform;
        logic.rateCosts = new int[] {15, 25};
        return (T)logic;
    }
}
