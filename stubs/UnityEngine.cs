// Stand-in for the Unity engine, written for this project: only the members that the game's scripts,
// the start and the tests call, each doing its work plainly. Frames is the stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies only the object's own components, shallowly, and not its children. Unity clones
        /// the whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            Frames.doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Untagged objects have a null tag here, where Unity gives "Untagged".
        /// </summary>
        public string tag;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Frames.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only the flag is set. Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Frames.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public bool enabled = true;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public bool started;

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Frames.Run(this, (IEnumerator)method.Invoke(this, null));
        }
    }

    /// <summary>Position and z turn, local to the parent: a parent's position and turn carry its children.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public float angle;
        /// <summary>
        /// Scale is stored but never applied to children's positions, which Unity does apply.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 p = position; float z = eulerAngles.z; parentTransform = value; position = p; eulerAngles = new Vector3(0, 0, z); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Turn(localPosition, parent.eulerAngles.z); }
            set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.eulerAngles.z); }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, ((parent == null ? angle : parent.eulerAngles.z + angle) % 360 + 360) % 360); }
            set { angle = value.z - (parent == null ? 0 : parent.eulerAngles.z); }
        }

        public Quaternion rotation
        {
            get { double half = eulerAngles.z * Math.PI / 360; return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half)); }
            set { eulerAngles = new Vector3(0, 0, (float)(Math.Atan2(value.z, value.w) * 360 / Math.PI)); }
        }

        public void Translate(Vector3 translation) { position = position + Turn(translation, eulerAngles.z); }

        public void Rotate(Vector3 eulers) { angle += eulers.z; }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
        public static Vector3 operator -(Vector3 v) { return v * -1; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for the process, whereas Unity saves PlayerPrefs to disk.
        /// </summary>
        public static Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return values.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * random.Next(0x1000001) / 0x1000000; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
    }

    public class Collider : Component { public float radius; }
    public class BoxCollider : Collider { }
    public class Animator : Behaviour { }
    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }

    /// <summary>The frame loop: 60 frames a second of game time; scenes are built by code registered under their name.</summary>
    public static class Frames
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<GameObject> doomed = new List<GameObject>();
        public static int frame;
        public static string sceneToLoad;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<(MonoBehaviour owner, IEnumerator routine, int wake)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        public static void Load(string scene)
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            scenes[scene]();
        }

        /// <summary>Keeps an object as an original for copying: not live, so only its copies run.</summary>
        public static GameObject Original(GameObject obj)
        {
            objects.Remove(obj);
            return obj;
        }

        public static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add((owner, routine, frame + (wait == null ? 1 : (int)Math.Round(wait.seconds * 60))));
            }
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
                foreach (MonoBehaviour b in live.Where(b => !b.started))
                {
                    b.started = true;
                    Send(b, "Start");
                }
                foreach (MonoBehaviour b in live)
                    Send(b, "Update");
                // Routines stop only when their owner leaves objects. Unity also stops them when
                // the owner is deactivated.
                routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
                foreach (var r in routines.Where(r => r.wake <= frame).ToList())
                {
                    routines.Remove(r);
                    Run(r.owner, r.routine);
                }
                Collide();
                objects.RemoveAll(doomed.Contains);
                doomed.Clear();
                if (sceneToLoad != null)
                {
                    string scene = sceneToLoad;
                    sceneToLoad = null;
                    Load(scene);
                }
            }
        }

        static void Collide()
        {
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Overlap is tested between circles in x and y, with no trigger flag or
                    // Rigidbody needed. Unity requires a trigger collider and a Rigidbody for
                    // OnTriggerEnter.
                    bool overlap = a.enabled && b.enabled && d.x * d.x + d.y * d.y < (a.radius + b.radius) * (a.radius + b.radius);
                    if (!overlap)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>())
                            Send(m, "OnTriggerEnter", b);
                        foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>())
                            Send(m, "OnTriggerEnter", a);
                    }
                }
        }

        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }
    }
}
