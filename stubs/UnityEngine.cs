// Stand-in for the Unity engine (UnityEngine), which no registry serves. The engine is not rebuilt:
// this keeps only what the game's scripts call, game objects with their components and messages,
// a frame call of its own (Time.Frame), PlayerPrefs in memory and an AudioSource that plays nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Unity's Destroy also accepts components and is delayed until after the current Update
        /// loop. This stub casts to GameObject, then at once deactivates it and drops it from the
        /// loaded list.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            GameObject.loaded.Remove(go);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> loaded = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            loaded.Add(this);
        }

        /// <summary>
        /// Unity's SetActive also sends OnEnable or OnDisable, and runs an Awake held back while
        /// the object was inactive. Here only the flag changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // Calls a message by name, whatever its access, as the engine does; an inactive object gets none.
        internal void Send(string message)
        {
            // Unity needs the object active in the hierarchy and the component enabled. This stub
            // checks only the object's own activeSelf.
            if (gameObject.activeSelf)
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up { get { return new Vector2(0f, 1f); } }

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }

        // The stand-in's own frame: a scene load asked for finishes first, as in Unity;
        // then Start once on each component not started yet, then Update, then LateUpdate.
        public static void Frame(float deltaTime)
        {
            SceneManager.FinishLoading();
            Time.deltaTime = deltaTime;
            foreach (Component c in Components())
            {
                if (!c.started && c.gameObject.activeSelf)
                {
                    c.started = true;
                    c.Send("Start");
                }
            }
            foreach (Component c in Components()) c.Send("Update");
            foreach (Component c in Components()) c.Send("LateUpdate");
        }

        static List<Component> Components()
        {
            return GameObject.loaded.SelectMany(go => go.components).ToList();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object value) ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out object value) ? (string)value : "";
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
