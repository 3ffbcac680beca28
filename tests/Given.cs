using UnityEngine;
using Xunit;

// The scene is one for the whole process, as in the host, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene anew from the example's parts and runs frames of 0.125 s.
/// </summary>
public static class Given {
    public static GameLogic NewScene() {
        Scene.Clear();
        GameManager.instance.sfx = true;
        return Program.NewScene();
    }

    public static void Run(int frames) {
        for (int frame = 0; frame < frames; frame++) {
            Scene.Step(0.125F);
        }
    }

    public static int Fighters() {
        return GameObject.FindGameObjectsWithTag("fighter").Length;
    }
}
