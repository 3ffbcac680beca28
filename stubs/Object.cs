// A stand-in for Unity, which is not here: its objects and components, with only the members that
// the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// A null or destroyed Object is false as a bool, and == treats two such as equal.
    /// </summary>
    [Serializable]
    public class Object {
        private string objectName;

        internal bool destroyed;

        public virtual string name {
            get { return this.objectName; }
            set { this.objectName = value; }
        }

        internal virtual bool alive {
            get { return !this.destroyed; }
        }

        public static implicit operator bool(Object o) {
            return !ReferenceEquals(o, null) && o.alive;
        }

        public static bool operator ==(Object a, Object b) {
            return ReferenceEquals(a, b) || (!a && !b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        /// <summary>
        /// Copies the original's GameObject with its components into the scene, active, and
        /// returns the copy's counterpart of original.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.components.Clear();
            foreach (Component component in source.components) {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy.components[source.components.IndexOf((Component)original)];
        }

        /// <summary>
        /// The GameObject, or the Component's GameObject, leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object o) {
            Scene.leaving.Add((o as GameObject) ?? ((Component)o).gameObject);
        }
    }

    [Serializable]
    public class GameObject : Object {
        public string tag;

        public int layer;

        /// <summary>
        /// An inactive object gets no messages and is not found or hit; a prefab is one.
        /// </summary>
        public bool active;

        public Transform transform;

        internal List<Component> components;

        public GameObject(string name) {
            this.name = name;
            this.tag = "Untagged";
            this.layer = 0;
            this.active = true;
            this.components = new List<Component>();
            this.transform = this.AddComponent<Transform>();
            Scene.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public Component GetComponent(string type) {
            return this.components.Find(c => c.GetType().Name == type);
        }

        public T GetComponent<T>() where T : Component {
            return (T)this.components.Find(c => c is T);
        }

        public static GameObject Find(string name) {
            return Scene.objects.Find(o => o.active && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Scene.objects.FindAll(o => o.active && o.tag == tag).ToArray();
        }
    }

    [Serializable]
    public class Component : Object {
        public GameObject gameObject;

        public override string name {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        internal override bool alive {
            get { return this.gameObject.alive; }
        }

        public Transform transform {
            get { return this.gameObject.transform; }
        }

        public AudioSource audio {
            get { return this.gameObject.GetComponent<AudioSource>(); }
        }

        public Rigidbody rigidbody {
            get { return this.gameObject.GetComponent<Rigidbody>(); }
        }

        public Component GetComponent(string type) {
            return this.gameObject.GetComponent(type);
        }
    }

    [Serializable]
    public class MonoBehaviour : Component {
        /// <summary>
        /// A disabled behaviour gets no more messages from the frame step.
        /// </summary>
        public bool enabled;

        internal bool started;

        public MonoBehaviour() {
            this.enabled = true;
        }

        public void StartCoroutine_Auto(IEnumerator routine) {
            Scene.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Positions are world positions: parent is kept, but nothing moves with it.
    /// </summary>
    [Serializable]
    public class Transform : Component {
        public Vector3 position;

        public Quaternion rotation;

        public Vector3 localScale;

        public Transform parent;

        public Transform() {
            this.position = new Vector3(0F, 0F, 0F);
            this.rotation = Quaternion.identity;
            this.localScale = new Vector3(1F, 1F, 1F);
            this.parent = null;
        }

        public Vector3 localEulerAngles {
            get { return this.rotation.eulerAngles; }
            set { this.rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward {
            get { return this.rotation * Vector3.forward; }
        }

        public void Rotate(Vector3 eulerAngles) {
            this.rotation = this.rotation * Quaternion.Euler(eulerAngles);
        }

        public void LookAt(Transform target) {
            this.rotation = Quaternion.LookRotation(target.position - this.position);
        }
    }

    [Serializable]
    public class Camera : Component {
        public float orthographicSize;

        public Camera() {
            this.orthographicSize = 5F;
        }

        /// <summary>
        /// The camera on the object tagged "MainCamera".
        /// </summary>
        public static Camera main {
            get { return GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>(); }
        }

        /// <summary>
        /// Orthographic: the screen's height spans twice orthographicSize, centred on the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 local = Quaternion.Inverse(this.transform.rotation) * (position - this.transform.position);
            float pixels = Screen.height / (2F * this.orthographicSize);
            return new Vector3((Screen.width / 2F + local.x * pixels), (Screen.height / 2F + local.y * pixels), local.z);
        }
    }

    /// <summary>
    /// A point at its transform.
    /// </summary>
    [Serializable]
    public class Collider : Component {
    }

    [Serializable]
    public class Rigidbody : Component {
        public Vector3 velocity;

        public Rigidbody() {
            this.velocity = new Vector3(0F, 0F, 0F);
        }
    }

    /// <summary>
    /// Plays no sound: Play only marks it playing.
    /// </summary>
    [Serializable]
    public class AudioSource : Component {
        public AudioClip clip;

        public bool isPlaying;

        public AudioSource() {
            this.clip = null;
            this.isPlaying = false;
        }

        public void Play() {
            this.isPlaying = true;
        }
    }

    [Serializable]
    public class ParticleEmitter : Component {
        public bool emit;

        public ParticleEmitter() {
            this.emit = false;
        }
    }

    [Serializable]
    public class Texture : Object {
    }

    [Serializable]
    public class Texture2D : Texture {
    }

    [Serializable]
    public class AudioClip : Object {
    }
}
