// A plain stand-in for the Unity engine, which cannot run here: only the members that the game's
// scripts and its start call, under Unity's names, and a frame loop that the start drives.
// No rendering and no physics beyond the overlap of box colliders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public class Object
    {
        // Clones the original's object with copies of its components, placed in the scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            var clone = new GameObject { tag = original.gameObject.tag };
            clone.components.Clear();
            foreach (var component in original.gameObject.components)
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)clone.components[original.gameObject.components.IndexOf(original)];
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            PlayerLoop.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        // A prefab stands outside the scene: it neither runs nor collides; only its clones do.
        public GameObject(bool prefab = false)
        {
            AddComponent<Transform>();
            if (!prefab) PlayerLoop.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation { get => rotation; set => rotation = value; }

        /// <summary>
        /// This moves along world axes whatever the rotation; Unity's Translate moves along the
        /// object's own axes by default.
        /// </summary>
        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public enum KeyCode { LeftArrow, UpArrow, DownArrow, Alpha1, Alpha2, Alpha3, R }

    public static class Input
    {
        internal static KeyCode[] pressed = { };
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Here a key holds only in the frame it is given, as with GetKeyDown; in Unity GetKey
        /// stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => pressed.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // max is exclusive; equal bounds give min.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory for this process; Unity's PlayerPrefs writes them to disk.
        /// </summary>
        public static void SetInt(string key, int value) => saved[key] = value;
        public static int GetInt(string key) => saved.TryGetValue(key, out var value) ? value : 0;
    }

    // The host's part: the scenes of the build settings, and one frame of Unity's player loop.
    public static class PlayerLoop
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string sceneToLoad;
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // The scene's objects go and the named scene is built anew; static fields keep their values.
        public static void Load(string scene)
        {
            objects.Clear();
            started.Clear();
            touching.Clear();
            scenes[scene]();
        }

        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            Input.pressed = keys;
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts)
                if (started.Add(script)) Call(script, "Start");
            foreach (var script in scripts)
                Call(script, "Update");
            var boxes = objects.Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null).ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var pair = (boxes[i], boxes[j]);
                    if (!Overlap(boxes[i], boxes[j])) touching.Remove(pair);
                    else if (touching.Add(pair))
                    {
                        // Any two overlapping boxes trigger here; Unity also needs a trigger
                        // collider and a Rigidbody.
                        Trigger(boxes[i], boxes[j]);
                        Trigger(boxes[j], boxes[i]);
                    }
                }
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        // A box is position ± size × localScale / 2, compared on x and y.
        static bool Overlap(BoxCollider a, BoxCollider b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x * a.transform.localScale.x + b.size.x * b.transform.localScale.x &&
            Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y * a.transform.localScale.y + b.size.y * b.transform.localScale.y;

        static void Trigger(Collider box, Collider other)
        {
            foreach (var script in box.gameObject.components.OfType<MonoBehaviour>())
                Call(script, "OnTriggerEnter", other);
        }

        // The scripts declare their messages private: they are called by name, as Unity does.
        static void Call(Component script, string message, params object[] arguments) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the load happens at the end of the current frame.
        public static void LoadScene(string sceneName) => PlayerLoop.sceneToLoad = sceneName;
    }
}
