// A plain stand-in for the Unity engine, which can't be had here; it is not Unity. It holds only
// the members that src/ and example/Level.cs use, and keeps what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static HashSet<KeyCode> held = new();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
        public static double time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Object
    {
        // The loaded level's components.
        public static List<Component> scene = new();
        public string name;
        public static T FindObjectOfType<T>() => scene.OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag;
        public GameObject(string name) => this.name = name;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            scene.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => scene.Where(c => c.gameObject == gameObject).OfType<T>().FirstOrDefault();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        // Invoke calls waiting for their due time.
        public static List<(MonoBehaviour target, string methodName, double due)> invokes = new();
        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time));
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public bool played;
        public void Play() => played = true;
    }

    public class SurfaceEffector2D : Behaviour { public float speed; }

    public class Rigidbody2D : Component
    {
        public float spin;
        public void AddTorque(float torque) => spin += torque;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D { public GameObject gameObject; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings;
        // Creates the level's objects, as Unity does from a scene; example/Level.cs sets it.
        public static Action buildLevel;
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Drops the old level's objects and their Invokes, as when Unity unloads a scene.
        public static void LoadScene(int sceneBuildIndex)
        {
            active.buildIndex = sceneBuildIndex;
            Object.scene.Clear();
            MonoBehaviour.invokes.Clear();
            buildLevel();
        }
    }
}
