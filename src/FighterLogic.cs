using System;
using UnityEngine;

/// <summary>
/// A fighter of the radar tower's wave; myFighterNum is its place in the wave.
/// </summary>
[Serializable]
public class FighterLogic : MonoBehaviour {
    public int myFighterNum;

    public FighterLogic() {
        this.myFighterNum = 0;
    }
}
