/*
 * Each test builds a fresh scene through Given and Program, sets the towers' start values or
 * GameLogic's totals, advances frames with Given.Run or Scene.Step, and checks what the game's
 * scripts leave behind. An object destroyed during a frame still reads true until that frame's
 * Step ends, so checks of destruction come after a run.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing that the game's scripts do, through the real classes in a scene run
/// frame by frame.
/// </summary>
public class BehaviourTests {
    [Fact]
    public void RepairTowerHealsADamagedTowerInRangeByFourAPassUpToFullHealth() {
        GameLogic gameLogic = Given.NewScene();
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        repair._startrate = 1F;
        // All bits are set, and the stub's OverlapSphere tests layerMask & (1 << layer), so an
        // object on any layer matches.
        repair.targetMask = -1;
        // This object is not a tower, but its Collider sits at the repair tower's position, so
        // OverlapSphere returns it among the hits beside the radar, and the heal must still reach
        // the radar.
        new GameObject("Ground").AddComponent<Collider>();
        TowerLogicRadar radar = Program.RadarTower(new Vector3(3F, 0F, 0F));
        Given.Run(1);
        radar.ApplyDamage(10);
        // Health stays at 90 through seven more frames; the first heal of 4 lands on the test's
        // ninth frame and gives 94.
        Given.Run(7);
        Assert.Equal(90, radar._health);
        Given.Run(1);
        Assert.Equal(94, radar._health);
        HealthLogic shot = GameObject.Find("Repair tower's health").GetComponent<HealthLogic>();
        Assert.Same(radar.transform, shot.myTarget);
        Assert.Same(repair.transform, shot.myShootFrom);
        Assert.Same(repair, shot.myOwner);
        // AudioSource here only records Play, so this shows that the tower called Play.
        Assert.True(repair.audio.isPlaying);
        Given.Run(1);
        Assert.Equal(2.5F, shot.transform.position.x, 3);
        Given.Run(1);
        // Only 0.5 is left to the radar at x 3, which is within one step, so Update destroys the
        // shot, and it reads false once the frame ends.
        Assert.False(shot);
        Given.Run(18);
        // From 94, one more heal of 4 gives 98 and the next would give 102, so 100 shows the cap.
        Assert.Equal(100, radar._health);
        Given.Run(9);
        Assert.Null(GameObject.Find("Repair tower's health"));
        Assert.Equal(0, gameLogic.numUpgrades);
    }

    [Fact]
    public void RadarTowerLaunchesAWaveOfThreeFighters() {
        Given.NewScene();
        TowerLogicRadar radar = Program.RadarTower(new Vector3(0F, 0F, 0F));
        radar._startrate = 2F;
        Program.LaunchPoint(new Vector3(10F, 5F, 0F));
        // With _startrate 2, no fighter is out after 15 frames; the first is out by frame 19, the
        // second on frame 20 and the third by frame 24.
        Given.Run(15);
        Assert.Equal(0, Given.Fighters());
        Given.Run(4);
        Assert.Equal(1, Given.Fighters());
        Given.Run(1);
        Assert.Equal(2, Given.Fighters());
        Given.Run(4);
        // FindGameObjectsWithTag keeps Scene.objects order, which is creation order, so
        // fighters[i] is the i-th one launched.
        GameObject[] fighters = GameObject.FindGameObjectsWithTag("fighter");
        Assert.Equal(3, fighters.Length);
        for (int i = 0; i < 3; i++) {
            Assert.Equal(i, fighters[i].GetComponent<FighterLogic>().myFighterNum);
            Assert.Equal(5F - 0.9F * i, fighters[i].transform.position.y, 3);
            Assert.Equal(-20F, fighters[i].GetComponent<Rigidbody>().velocity.x, 3);
        }
        Assert.True(radar.audio.isPlaying);
        Assert.Equal(75F, radar._myTurret.transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void FollowerChasesItsTargetAndCountsOnceWhenTheTargetIsGone() {
        GameLogic gameLogic = Given.NewScene();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(4F, 0.8F, 8F);
        myFollower follower = new GameObject("Enemy").AddComponent<myFollower>();
        follower.transform.position = new Vector3(0F, 3F, 0F);
        follower.target = target.transform;
        Given.Run(1);
        // From (0, 3, 0) toward (4, 0.8, 8), one frame takes the follower to (1, 0.8, 2): a
        // quarter of the way in x and z, and straight to the target's height in y.
        Assert.Equal(1F, follower.transform.position.x, 3);
        Assert.Equal(0.8F, follower.transform.position.y, 3);
        Assert.Equal(2F, follower.transform.position.z, 3);
        Assert.Equal(0F, follower.transform.forward.y, 3);
        Assert.Equal(0.5F, follower.transform.forward.x / follower.transform.forward.z, 3);
        UnityEngine.Object.Destroy(target);
        Given.Run(3);
        Assert.Equal(1, gameLogic.enemiesSucceded);
        Assert.False(follower);
    }

    [Fact]
    public void TowersStartFromTheirStartValuesAndDrawTheirHealthBar() {
        Given.NewScene();
        TowerLogicHealth repair = Program.RepairTower(new Vector3(2F, 0F, 1F));
        repair._startradius = 11.8F;
        repair._startrate = 3F;
        repair._starthealth = 50;
        TowerLogicRadar radar = Program.RadarTower(new Vector3(-1F, 0F, 0F));
        radar._startrate = 4F;
        radar._starthealth = 80;
        Given.Run(1);
        Assert.Equal(11.8F, repair._radius);
        Assert.Equal(3F, repair._rate);
        Assert.Equal(50, repair._health);
        // The range object's scale is the radius over 5.9: 11.8 gives 2, and 9 gives 9 / 5.9 in
        // the upgrade test.
        Assert.Equal(2F, repair.radius_object.localScale.x, 3);
        Assert.False(repair.radius_object.gameObject.active);
        Assert.False(repair.mySelection.active);
        Assert.Equal(4F, radar._rate);
        Assert.Equal(80, radar._health);
        Assert.False(radar.mySelection.active);
        // Step clears GUI.drawn each frame, and it fills in Scene order, so index 0 is the repair
        // tower, which was made first.
        var bar = GUI.drawn[0];
        Assert.Same(repair.myHealthImages[9], bar.image);
        // A 600-pixel-high screen with orthographicSize 5 gives 60 pixels a unit; the towers lie 3
        // apart in x and 1 apart in z, and their bars lie 180 apart in x and 60 apart in y.
        Assert.Equal(512F, bar.position.x, 3);
        Assert.Equal(252F, bar.position.y, 3);
        Assert.Equal((16F, 4F), (bar.position.width, bar.position.height));
        Assert.Equal(0.3F, bar.color.a, 3);
        radar.ApplyDamage(40);
        Given.Run(1);
        // Full health gives image 9, and half health, 40 of 80, gives image 4, as 50 of 100 does
        // in the damage test.
        Assert.Same(radar.myHealthImages[4], GUI.drawn[1].image);
        Assert.Equal(332F, GUI.drawn[1].position.x, 3);
        Assert.Equal(312F, GUI.drawn[1].position.y, 3);
        Assert.Equal(0.8F, GUI.drawn[1].color.a, 3);
        // One frame is drawn at orthographicSize 10 and the next back at 5; the bars return to
        // their first places, so each frame's draw reads the camera afresh.
        Camera.main.orthographicSize = 10F;
        Given.Run(1);
        Camera.main.orthographicSize = 5F;
        Given.Run(1);
        Assert.Equal(512F, GUI.drawn[0].position.x, 3);
        Assert.Equal(332F, GUI.drawn[1].position.x, 3);
    }

    [Fact]
    public void SelectionShowsTheSelectedTowerAndHidesTheOthers() {
        GameLogic gameLogic = Given.NewScene();
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        TowerLogicRadar radar = Program.RadarTower(new Vector3(3F, 0F, 0F));
        gameLogic.mySelectedItem = repair.transform;
        Given.Run(1);
        Assert.True(repair.mySelection.active);
        Assert.True(repair.radius_object.gameObject.active);
        Assert.False(radar.mySelection.active);
        gameLogic.mySelectedItem = radar.transform;
        Given.Run(1);
        Assert.False(repair.mySelection.active);
        Assert.False(repair.radius_object.gameObject.active);
        Assert.True(radar.mySelection.active);
    }

    [Fact]
    public void DamageStartsSmokeBelowHalfHealthAndDestroysTheTowerAtZero() {
        GameLogic gameLogic = Given.NewScene();
        gameLogic.numTowers = 1;
        TowerLogicRadar radar = Program.RadarTower(new Vector3(4F, 0F, 2F));
        Given.Run(1);
        radar.ApplyDamage(40);
        // Of 100, health 60 gives 5, 50 gives 4 and damage past zero gives 0; smoke is off at 60
        // and on at 50.
        Assert.Equal(5, radar.myHealthValue);
        Assert.False(radar.mySmoke.emit);
        radar.ApplyDamage(10);
        Assert.Equal(4, radar.myHealthValue);
        Assert.True(radar.mySmoke.emit);
        radar.ApplyDamage(55);
        Assert.Equal(0, radar.myHealthValue);
        // Health already reads 0, but the tower is removed only after a frame runs, which also
        // lowers numTowers and makes the scorch and the explosion.
        Given.Run(1);
        Assert.Equal(0, gameLogic.numTowers);
        Transform scorch = GameObject.Find("Scorch(Clone)").transform;
        Assert.Equal(new Vector3(4F, 0.02F, 2F), scorch.position);
        Assert.Same(radar.myScorchParent, scorch.parent);
        Assert.Equal(new Vector3(4F, 0F, 2F), GameObject.Find("Explosion(Clone)").transform.position);
        Assert.False(radar);
    }

    [Fact]
    public void PaidRepairRestoresFullHealth() {
        GameLogic gameLogic = Given.NewScene();
        gameLogic.money = 100;
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        TowerLogicRadar radar = Program.RadarTower(new Vector3(20F, 0F, 0F));
        Given.Run(1);
        repair.ApplyDamage(60);
        radar.ApplyDamage(60);
        repair.addHealth(15);
        radar.addHealth(20);
        Assert.Equal(65, gameLogic.money);
        Assert.Equal(35, gameLogic.spent);
        foreach (dynamic tower in new object[] {repair, radar}) {
            Assert.Equal(100, tower._health);
            Assert.Equal(9, tower.myHealthValue);
            Assert.False(tower.mySmoke.emit);
        }
        Assert.Equal(1, gameLogic.numUpgrades);
        Assert.Equal(15, gameLogic.numUpgradesD);
        Assert.Equal(10, repair._value);
        Assert.Equal(30, radar._value);
    }

    [Fact]
    public void UpgradesTakeTheirCostsInTurn() {
        GameLogic gameLogic = Given.NewScene();
        gameLogic.money = 200;
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        TowerLogicRadar radar = Program.RadarTower(new Vector3(20F, 0F, 0F));
        Given.Run(1);
        repair.addRadius();
        repair.addRadius();
        repair.addRate();
        radar.addRate();
        radar.addRate();
        Assert.Equal(2, repair.radiusPointer);
        Assert.Equal(9F, repair._radius);
        Assert.Equal(9F / 5.9F, repair.radius_object.localScale.x, 3);
        Assert.Equal(1, repair.ratePointer);
        Assert.Equal(4.9F, repair._rate, 3);
        Assert.Equal(75, repair._value);
        Assert.Equal(2, radar.ratePointer);
        Assert.Equal(4.8F, radar._rate, 3);
        Assert.Equal(50, radar._value);
        Assert.Equal(95, gameLogic.money);
        Assert.Equal(105, gameLogic.spent);
        Assert.Equal(3, gameLogic.numUpgrades);
        Assert.Equal(65, gameLogic.numUpgradesD);
    }

    [Fact]
    public void SellingDestroysTheTowerInTheNextStep() {
        GameLogic gameLogic = Given.NewScene();
        gameLogic.numTowers = 2;
        gameLogic.money = 50;
        TowerLogicHealth repair = Program.RepairTower(new Vector3(1F, 0F, 1F));
        TowerLogicRadar radar = Program.RadarTower(new Vector3(20F, 0F, 0F));
        Given.Run(1);
        repair.slaughter(7);
        radar.slaughter(3);
        // slaughter(7) and slaughter(3) take 7 and 3 from money, from 50 down to 40, and add them
        // to spent.
        Assert.Equal(40, gameLogic.money);
        Assert.Equal(10, gameLogic.spent);
        // The tower still reads true here because the stub's Destroy only queues an object, and
        // Step marks it destroyed at the frame's end.
        Assert.True(repair);
        // This is one 0.125-second frame with two physics steps, so FixedUpdate runs twice with
        // Time.deltaTime at 0.0625, then Update runs with 0.125.
        Scene.Step(0.125F, 2);
        Assert.False(repair);
        Assert.False(radar);
        Assert.Equal(0, gameLogic.numTowers);
        Transform scorch = GameObject.Find("Scorch(Clone)").transform;
        Assert.Equal(0.02F, scorch.position.y);
        Assert.Same(repair.myScorchParent, scorch.parent);
    }
}
