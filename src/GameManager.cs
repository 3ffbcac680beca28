using System;

/// <summary>
/// Game-wide settings. The one instance is there without any scene object.
/// </summary>
[Serializable]
public class GameManager {
    public static GameManager instance = new GameManager();

    public bool sfx;

    public GameManager() {
        this.sfx = true;
    }

    /// <summary>
    /// Whether sound effects play.
    /// </summary>
    public bool can_sfx() {
        return this.sfx;
    }
}
