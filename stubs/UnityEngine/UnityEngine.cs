// A plain stand-in for the Unity engine, which can't be had here: only what the scripts in src/
// and the host call, written from those calls. Its frame loop is in PlayerLoop.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public class Object
    {
        // Takes effect at the end of the frame, and ends the object's coroutines.
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }

        // Copies a prefab with its components and their values into the scene. Rotations are Euler
        // angles here, so identity, the only Quaternion the scripts make, leaves the copy unturned.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            foreach (Component component in original.components)
            {
                copy.Add(component.Copy());
            }
            Engine.objects.Add(copy);
            return copy;
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keep = true;
        }
    }

    // In no scene, and so given no frames, until the host's layout or Instantiate puts it there.
    public class GameObject : Object
    {
        public string name;
        public string tag;
        public Transform transform = new();
        internal List<Component> components = new();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Send(behaviour, "Awake");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the named method to its first yield at once; the frame loop goes on with it.
        public void StartCoroutine(string methodName)
        {
            Engine.Continue(this, (System.Collections.IEnumerator)Engine.Send(this, methodName));
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        // Adds the angles in degrees; exact for turns about one axis, which is all the scripts make.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class Animator : Component
    {
        public Dictionary<string, bool> parameters = new();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }
    }

    // Keeps its values as key=value lines in a file in the working folder, so they outlive the run.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Load()
        {
            return File.Exists(file)
                ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key)
        {
            return Load().GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Load();
            values[key] = value;
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // One mouse button, 0, that the host holds or lets go; down and up last one frame each.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        static bool down;
        static bool up;
        static bool heldBefore;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void Poll()
        {
            down = mouseHeld && !heldBefore;
            up = heldBefore && !mouseHeld;
            heldBefore = mouseHeld;
        }
    }

    // Orthographic, on an 800x600 screen centred on the camera, whose pixels count from the bottom left.
    public class Camera : Component
    {
        const float width = 800;
        const float height = 600;
        const float orthographicSize = 5;

        public static Camera main => Engine.All<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return (Vector2)transform.position + new Vector2(position.x - width / 2, position.y - height / 2) * (2 * orthographicSize / height);
        }
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;
        public int positionCount;
        public Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] positions)
        {
            this.positions = positions;
        }
    }

    // Lies still until its velocity is first set; then each physics step moves it.
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public float drag;
        internal bool awake;
        Vector2 v;

        public Vector2 velocity
        {
            get => v;
            set
            {
                v = value;
                awake = true;
            }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static int velocityIterations = 8;
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
    }

    // A box of the given size centred on its object.
    public class Collider2D : Component
    {
        public Vector2 size;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 distance = (Vector2)transform.position - other.transform.position;
            return Math.Abs(distance.x) * 2 < size.x + other.size.x && Math.Abs(distance.y) * 2 < size.y + other.size.y;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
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
        // Set by the host: makes the objects of the named scene.
        public static Func<string, List<GameObject>> layout;
        public static string activeScene;
        internal static string pending;

        // Takes effect at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
