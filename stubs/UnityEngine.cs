// Stand-in for the Unity engine: only the members that src/ and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
public struct Vector2 {
    public float x, y;
    public Vector2 (float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
    public static float Distance (Vector2 a, Vector2 b) { return System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
}

public struct Vector3 {
    public float x, y, z;
    public static readonly Vector3 zero;
    public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    //Interpolates straight: every Slerp in src/ runs along one direction
    public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
}

//Rotations are never applied
public struct Quaternion { public static readonly Quaternion identity; }

public struct Color {
    public float r, g, b, a;
    public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
}

public static class Random {
    static System.Random random = new System.Random();
    public static int Range (int min, int max) { return random.Next(min, max); }
    public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

public static class Time { public static float deltaTime; }
public static class Screen { public static int width = 800, height = 480; }

//Set by the host for one frame
public static class Input {
    public static Vector3 mousePosition;
    public static string buttonDown;
    public static bool GetButtonDown (string buttonName) { return buttonName == buttonDown; }
}

public class WaitForSeconds {
    public float seconds;
    public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public class Object {
    public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
        // The copy is always active and its Awake always runs, unlike Unity, where a clone of an
        // inactive original stays inactive.
        GameObject copy = new GameObject { name = original.name, tag = original.tag, layer = original.layer };
        copy.transform.localScale = original.transform.localScale;
        copy.transform.position = position;
        foreach (Component c in original.components) {
            Component clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (Component c in copy.components) (c as MonoBehaviour)?.Call("Awake");
        return copy;
    }
}

public class GameObject : Object {
    public string name, tag;
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new List<Component>();

    //Joins the loaded level
    public GameObject () {
        transform = new Transform { gameObject = this };
        Application.objects.Add(this);
    }

    public static GameObject Find (string name) { return Application.objects.Find(g => g.activeSelf && g.name == name); }
    public void SetActive (bool value) { activeSelf = value; }
    public T GetComponent<T> () where T : Component { return (T)components.Find(c => c is T); }

    public T AddComponent<T> () where T : Component, new() {
        T c = new T { gameObject = this };
        components.Add(c);
        if (activeSelf) (c as MonoBehaviour)?.Call("Awake");
        return c;
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
    public string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
}

public class Transform : Component {
    public Vector3 position, localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
    internal bool started;
    public void StartCoroutine (string methodName) { Application.Run((IEnumerator)Call(methodName)); }

    //Calls the script's method of that name, if any
    internal object Call (string methodName, params object[] args) {
        return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class Rigidbody2D : Component {
    public Vector2 velocity;
    public bool isKinematic;

    //Force over one 0.02 s physics step, mass 1
    public void AddForce (Vector2 force) { velocity.x += force.x * 0.02f; velocity.y += force.y * 0.02f; }
}

public class BoxCollider2D : Component { }
public class CircleCollider2D : Behaviour { public float radius = 0.5f; }
public class Collision2D { public GameObject gameObject; }

public static class Physics2D {
    internal static bool[,] ignored = new bool[32, 32];
    public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore) { ignored[layer1, layer2] = ignored[layer2, layer1] = ignore; }
}

public class SpriteRenderer : Component { public Color color; }

public class AudioSource : Component {
    public float pitch;
    public bool isPlaying;
    public void Play () { isPlaying = true; }
}

//An orthographic camera whose view spans Screen.width x Screen.height world units
public class Camera : Component {
    /// <summary>
    /// Found here by the name Main Camera, and this throws when there is none; Unity looks for the
    /// MainCamera tag and gives null.
    /// </summary>
    public static Camera main { get { return GameObject.Find("Main Camera").GetComponent<Camera>(); } }

    public Vector3 ScreenToWorldPoint (Vector3 p) {
        Vector3 c = transform.position;
        return new Vector3(c.x + p.x - Screen.width * 0.5f, c.y + p.y - Screen.height * 0.5f, c.z + p.z);
    }
}

public static class Application {
    public static int loadedLevel;
    //The loaded level's objects, built by the host
    public static List<GameObject> objects = new List<GameObject>();
    //Running coroutines, by the game time at which each resumes
    static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
    static float clock;
    static bool inFrame, loading;

    public static void OpenURL (string url) { System.Console.WriteLine("opened " + url); }

    public static void LoadLevel (int level) {
        loadedLevel = level;
        loading = true;
        if (!inFrame) Clear();
    }

    static void Clear () {
        objects.Clear();
        routines.Clear();
        loading = false;
    }

    internal static void Run (IEnumerator routine) {
        // Every yield must be a WaitForSeconds here; Unity also takes null, which waits one frame.
        if (routine.MoveNext()) routines[routine] = clock + ((WaitForSeconds)routine.Current).seconds;
    }

    //One frame, started by the host
    public static void Frame (float deltaTime) {
        inFrame = true;
        Time.deltaTime = deltaTime;
        clock += deltaTime;
        List<GameObject> live = objects.FindAll(g => g.activeSelf);
        foreach (GameObject g in live) {
            foreach (Component c in g.components) {
                if (c is MonoBehaviour { enabled: true } b) {
                    if (!b.started) b.Call("Start");
                    b.started = true;
                    b.Call("Update");
                }
            }
        }
        foreach (IEnumerator r in new List<IEnumerator>(routines.Keys)) {
            if (routines[r] <= clock && routines.Remove(r)) Run(r);
        }

        //Move the bodies, then tell each pair of touching circles
        live = objects.FindAll(g => g.activeSelf);
        foreach (GameObject g in live) {
            if (g.GetComponent<Rigidbody2D>() is { isKinematic: false } rb) {
                g.transform.position.x += rb.velocity.x * deltaTime;
                g.transform.position.y += rb.velocity.y * deltaTime;
            }
        }
        live = live.FindAll(g => g.GetComponent<CircleCollider2D>() is { enabled: true });
        foreach (GameObject a in live) {
            foreach (GameObject b in live) {
                if (a == b || Physics2D.ignored[a.layer, b.layer] || Vector2.Distance(a.transform.position, b.transform.position) >= Radius(a) + Radius(b)) continue;
                // Called on every frame the circles overlap, unlike Unity, which calls it once
                // when contact begins and keeps bodies apart.
                foreach (Component c in a.components) (c as MonoBehaviour)?.Call("OnCollisionEnter2D", new Collision2D { gameObject = b });
            }
        }
        Input.buttonDown = null;
        inFrame = false;
        if (loading) Clear();
    }

    static float Radius (GameObject g) { return g.GetComponent<CircleCollider2D>().radius * g.transform.localScale.x; }
}
}

namespace UnityEngine.UI {
public class Text : Component { public string text; }
}
