using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game's scripts, through the real classes in a scene run frame by frame.
/// </summary>
public class JobTests {
    [Fact]
    public void RepairTowerHealsADamagedTowerInRangeByFourAPassUpToFullHealth() {
        GameLogic gameLogic = Given.NewScene();
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        repair._startrate = 1F;
        TowerLogicRadar radar = Program.RadarTower(new Vector3(3F, 0F, 0F));
        Given.Run(1);
        radar.ApplyDamage(10);
        Given.Run(7);
        Assert.Equal(90, radar._health);
        Given.Run(1);
        Assert.Equal(94, radar._health);
        HealthLogic shot = GameObject.Find("Repair tower's health").GetComponent<HealthLogic>();
        Assert.Same(radar.transform, shot.myTarget);
        Assert.Same(repair.transform, shot.myShootFrom);
        Assert.Same(repair, shot.myOwner);
        Assert.True(repair.audio.isPlaying);
        Given.Run(1);
        Assert.Equal(2.5F, shot.transform.position.x, 3);
        Given.Run(1);
        Assert.False(shot);
        Given.Run(18);
        Assert.Equal(100, radar._health);
        Given.Run(9);
        Assert.Null(GameObject.Find("Repair tower's health"));
        Assert.Equal(0, gameLogic.numUpgrades);
    }
}
