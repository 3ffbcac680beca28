// A stand-in for Unity, which is not here: the scene, the frame step that the host runs, and the
// engine's static services, with only the members that the game's scripts, the example and the
// tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// The host's part: the objects in the scene, and Step, which runs one frame.
    /// </summary>
    public static class Scene {
        internal static List<GameObject> objects = new List<GameObject>();

        internal static List<GameObject> leaving = new List<GameObject>();

        private static List<Routine> routines = new List<Routine>();

        private static double time = 0;

        private class Routine {
            public MonoBehaviour owner;

            public IEnumerator body;

            public double resumeAt;
        }

        /// <summary>
        /// Start on each active behaviour not yet started, then FixedUpdate once for each of the
        /// frame's fixedSteps physics steps, Update and OnGUI, then the coroutines whose wait has
        /// run out; destroyed objects leave at the end. Objects made during a frame start in the
        /// next one.
        /// </summary>
        public static void Step(float deltaTime, int fixedSteps = 1) {
            Time.deltaTime = deltaTime / fixedSteps;
            Scene.time = Scene.time + deltaTime;
            GUI.drawn.Clear();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject o in Scene.objects.ToArray()) {
                behaviours.AddRange(o.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
            }
            foreach (MonoBehaviour behaviour in behaviours) {
                if (!behaviour.started && behaviour.gameObject.active) {
                    behaviour.started = true;
                    Scene.Send(behaviour, "Start");
                }
            }
            for (int step = 0; step < fixedSteps; step++) {
                foreach (MonoBehaviour behaviour in behaviours) {
                    Scene.Send(behaviour, "FixedUpdate");
                }
            }
            Time.deltaTime = deltaTime;
            foreach (string message in new string[] {"Update", "OnGUI"}) {
                foreach (MonoBehaviour behaviour in behaviours) {
                    Scene.Send(behaviour, message);
                }
            }
            foreach (Routine routine in Scene.routines.ToArray()) {
                if (!routine.owner || (routine.resumeAt <= Scene.time && !Scene.Resume(routine))) {
                    Scene.routines.Remove(routine);
                }
            }
            foreach (GameObject o in Scene.leaving) {
                o.destroyed = true;
                Scene.objects.Remove(o);
            }
            Scene.leaving.Clear();
        }

        /// <summary>
        /// Empties the scene, so that a test starts anew.
        /// </summary>
        public static void Clear() {
            Scene.objects.Clear();
            Scene.leaving.Clear();
            Scene.routines.Clear();
        }

        private static void Send(MonoBehaviour behaviour, string message) {
            MethodInfo method = behaviour.GetType().GetMethod(message, Type.EmptyTypes);
            if (behaviour.started && behaviour.enabled && behaviour.gameObject.active && method != null) {
                method.Invoke(behaviour, null);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
            Routine routine = new Routine();
            routine.owner = owner;
            routine.body = body;
            if (Scene.Resume(routine)) {
                Scene.routines.Add(routine);
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield; false once it has ended.
        /// </summary>
        private static bool Resume(Routine routine) {
            if (!routine.body.MoveNext()) {
                return false;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Scene.time + ((wait != null) ? wait.seconds : 0F);
            return true;
        }
    }

    public static class Time {
        /// <summary>
        /// Set by Scene.Step.
        /// </summary>
        public static float deltaTime = 0F;
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Screen {
        public static int width = 800;

        public static int height = 600;
    }

    public static class Physics {
        /// <summary>
        /// The colliders of active objects on a layer in layerMask within radius of center.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask) {
            List<Collider> hits = new List<Collider>();
            foreach (GameObject o in Scene.objects) {
                Collider collider = o.GetComponent<Collider>();
                if (o.active && collider != null && ((layerMask & (1 << o.layer)) != 0) && ((o.transform.position - center).magnitude <= radius)) {
                    hits.Add(collider);
                }
            }
            return hits.ToArray();
        }
    }

    /// <summary>
    /// Renders nothing: DrawTexture records each draw of the current frame for the host to read.
    /// </summary>
    public static class GUI {
        public static Color color = new Color(1F, 1F, 1F, 1F);

        public static List<(Rect position, Texture image, Color color)> drawn = new List<(Rect position, Texture image, Color color)>();

        public static void DrawTexture(Rect position, Texture image) {
            GUI.drawn.Add((position, image, GUI.color));
        }
    }
}
