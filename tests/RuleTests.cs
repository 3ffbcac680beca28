/*
 * Each test builds a fresh scene through Given, places repair and radar towers, sometimes a launch
 * point, and steps frames of 0.125 s. It then checks tower health, fighter count, audio state and
 * GameLogic counters. Damage and switches are applied only after a first frame has run.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the scripts rest on: whom a heal reaches, when a wave is launched, the game being
/// over, sound effects, and a scene without "_GameLogic".
/// </summary>
public class RuleTests {
    [Fact]
    public void HealReachesOnlyDamagedTowersOnTheMaskWithinTheRadiusPlusOne() {
        GameLogic gameLogic = Given.NewScene();
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        repair._startrate = 1F;
        TowerLogicHealth nearEdge = Program.RepairTower(new Vector3(5.9F, 0F, 0F));
        TowerLogicRadar far = Program.RadarTower(new Vector3(0F, 0F, 6.5F));
        TowerLogicRadar offMask = Program.RadarTower(new Vector3(1F, 0F, 0F));
        offMask.gameObject.layer = 0;
        // Damage is applied after this first frame, so any healing counted below happens within
        // the next eight frames, one second in all.
        Given.Run(1);
        nearEdge.ApplyDamage(10);
        far.ApplyDamage(10);
        offMask.ApplyDamage(10);
        Given.Run(8);
        // Only the tower at x 5.9 is expected to rise from 90 to 94; the one 6.5 away and the one
        // moved to layer 0 keep the 10 damage.
        Assert.Equal(94, nearEdge._health);
        Assert.Equal(90, far._health);
        Assert.Equal(90, offMask._health);
        Assert.Equal(1, gameLogic.numUpgrades);
        Assert.Equal(4, gameLogic.numUpgradesD);
    }

    [Fact]
    public void RadarLaunchesNothingWithoutALaunchPoint() {
        Given.NewScene();
        TowerLogicRadar radar = Program.RadarTower(new Vector3(0F, 0F, 0F));
        radar._startrate = 1F;
        // Nine frames of 0.125 s give 1.125 s with a set start rate and no launch point, yet no
        // fighter is tagged and no sound starts.
        Given.Run(9);
        Assert.Equal(0, Given.Fighters());
        Assert.False(radar.audio.isPlaying);
    }

    [Fact]
    public void NothingHappensWhileTheGameIsOver() {
        GameLogic gameLogic = Given.NewScene();
        gameLogic.numTowers = 2;
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        repair._startrate = 1F;
        TowerLogicRadar radar = Program.RadarTower(new Vector3(3F, 0F, 0F));
        radar._startrate = 1F;
        Program.LaunchPoint(new Vector3(10F, 5F, 0F));
        Given.Run(1);
        gameLogic.gameOver = true;
        radar.ApplyDamage(10);
        repair.slaughter(0);
        Given.Run(20);
        Assert.Equal(90, radar._health);
        Assert.Equal(0, Given.Fighters());
        // A destroyed Unity object converts to false, so this checks that slaughter(0) left the
        // repair tower in place.
        Assert.True(repair);
        Assert.Equal(2, gameLogic.numTowers);
    }

    [Fact]
    public void SoundPlaysOnlyWhenSoundEffectsAreOnAndTheRepairTowerHasAClip() {
        Given.NewScene();
        GameManager.instance.sfx = false;
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        repair._startrate = 1F;
        TowerLogicRadar radar = Program.RadarTower(new Vector3(3F, 0F, 0F));
        radar._startrate = 1F;
        Program.LaunchPoint(new Vector3(10F, 5F, 0F));
        Given.Run(1);
        radar.ApplyDamage(10);
        Given.Run(8);
        Assert.Equal(94, radar._health);
        Assert.Equal(1, Given.Fighters());
        Assert.False(repair.audio.isPlaying);
        Assert.False(radar.audio.isPlaying);
        GameManager.instance.sfx = true;
        // With sound effects back on but no clip, the repair tower stays silent while the radar
        // tower still plays.
        repair.myShootAudio = null;
        Given.Run(9);
        Assert.Equal(98, radar._health);
        Assert.False(repair.audio.isPlaying);
        Assert.True(radar.audio.isPlaying);
    }

    [Fact]
    public void TowersStayIdleWithoutGameLogic() {
        // The scene is cleared without Given.NewScene, so no GameLogic is built and the towers
        // find none.
        Scene.Clear();
        TowerLogicHealth repair = Program.RepairTower(new Vector3(0F, 0F, 0F));
        repair._startrate = 1F;
        TowerLogicRadar radar = Program.RadarTower(new Vector3(3F, 0F, 0F));
        radar._health = 90;
        Given.Run(10);
        Assert.Null(repair.GameLogic);
        Assert.Equal(1F, repair._rate);
        Assert.True(repair.mySelection.active);
        Assert.Equal(90, radar._health);
    }
}
