using System;
using UnityEngine;

/// <summary>
/// The game's state and totals, read and changed by the towers and enemies. They find it as the
/// "GameLogic" component of the "_GameLogic" object.
/// </summary>
[Serializable]
public class GameLogic : MonoBehaviour {
    public bool gameOver;

    public int numTowers;

    public int numUpgrades;

    public int numUpgradesD;

    public int spent;

    public int money;

    public int enemiesSucceded;

    public Transform mySelectedItem;

    public GameLogic() {
        this.gameOver = false;
        this.numTowers = 0;
        this.numUpgrades = 0;
        this.numUpgradesD = 0;
        this.spent = 0;
        this.money = 0;
        this.enemiesSucceded = 0;
    }
}
