// Stand-in for the Unity engine, not the real UnityEngine: what src/ calls and the least that the host
// (example/, tests/) needs to build a scene and step frames. Nothing is drawn.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new(0, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    /// <summary>
    /// A zero vector gives NaN components here. Unity's Normalize leaves a vector too short to
    /// normalize at zero.
    /// </summary>
    public void Normalize() { float m = Distance(this, zero); x /= m; y /= m; }
    public static Vector2 Reflect(Vector2 d, Vector2 n) => d + n * (-2 * (d.x * n.x + d.y * n.y));
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 back => new(0, 0, -1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
}

public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion Euler(float x, float y, float z) => new(new Vector3(x, y, z));
}

public class Matrix4x4
{
    readonly float[,] m = new float[4, 4];
    public static Matrix4x4 identity { get { var i = new Matrix4x4(); for (int k = 0; k < 4; k++) i[k, k] = 1; return i; } }
    public float this[int row, int column] { get => m[row, column]; set => m[row, column] = value; }
    public Vector3 MultiplyPoint3x4(Vector3 p) => new(Row(0, p), Row(1, p), Row(2, p));
    float Row(int r, Vector3 p) => m[r, 0] * p.x + m[r, 1] * p.y + m[r, 2] * p.z + m[r, 3];
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new(1, 0, 0, 1);
    public static Color green => new(0, 1, 0, 1);
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// This only prints the ray. Unity draws it as a line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) => Console.WriteLine($"DrawRay {start} {dir} {color}");
}

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }
    public static void Destroy(Object obj, float t = 0) => Engine.Resume(obj, Engine.Later(t, obj.Kill));
    internal virtual void Kill() => destroyed = true;
    // As in Unity, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name) { this.name = name; Engine.objects.Add(this); transform = AddComponent<Transform>(); }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (activeSelf) Engine.Enable(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        bool enabling = value && !activeSelf;
        activeSelf = value;
        // Deactivating sends nothing here and leaves child objects alone. Unity sends OnDisable
        // and deactivates the hierarchy below.
        if (enabling) components.ToList().ForEach(Engine.Enable);
    }

    internal override void Kill() { base.Kill(); components.ForEach(c => c.Kill()); Engine.objects.Remove(this); }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() where T : Component => gameObject.components.OfType<T>().ToArray();
    /// <summary>
    /// This searches inactive children too. Unity's GetComponentInChildren without includeInactive
    /// skips them.
    /// </summary>
    public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? Engine.objects
        .Where(o => o.transform.parent == transform).Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    public Vector3 localPosition, localScale = new(1, 1, 1);
    public Quaternion rotation;
    public Transform parent;
    public Vector3 position
    {
        // Only the parent's position is added here. Unity also applies the parent's rotation and
        // scale.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
    /// <summary>
    /// Euler angles simply add here, with no wrap into 0 to 360 and no quaternion composition,
    /// unlike Unity's Rotate and eulerAngles.
    /// </summary>
    public void Rotate(Vector3 eulers) => rotation = new(rotation.eulerAngles + eulers);
}

public class MonoBehaviour : Component
{
    internal bool awake, started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    public void Invoke(string methodName, float time) => StartCoroutine(Engine.Later(time, () => Send(methodName)));
    // Messages are found by name, private ones too, as Unity sends them.
    internal void Send(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

// The frame loop that the host drives: each Step(deltaTime) is one frame.
public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<AsyncOperation> loads = new();
    static readonly List<(Object owner, IEnumerator routine, Func<bool> ready)> routines = new();
    static int frame;
    public static float time { get; private set; }

    // A fresh, empty scene at time 0.
    public static void Reset()
    {
        KillAll();
        loads.Clear(); routines.Clear();
        frame = 0; time = 0;
        SceneManager.active = default;
        Input.held = Input.released = false;
    }

    internal static void KillAll() => objects.ToList().ForEach(o => o.Kill());

    internal static void Enable(Component c)
    {
        if (c is not MonoBehaviour b) return;
        if (!b.awake) { b.awake = true; b.Send("Awake"); }
        b.Send("OnEnable");
    }

    // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits game time. It stops when its owner is destroyed.
    internal static void Resume(Object owner, IEnumerator routine)
    {
        if (!routine.MoveNext()) return;
        int f = frame;
        float at = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        routines.Add((owner, routine, () => frame > f && time >= at));
    }

    // Invoke and a timed Destroy: the action, t seconds of game time later.
    internal static IEnumerator Later(float t, Action action)
    {
        yield return new WaitForSeconds(t);
        action();
    }

    public static void Step(float deltaTime = .02f)
    {
        frame++;
        Each(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
        Each(b => b.Send("Update"));
        loads.ToList().ForEach(op => op.Advance());
        var ready = routines.Where(r => r.ready()).ToList();
        routines.RemoveAll(ready.Contains);
        foreach (var r in ready) if (r.owner != null) Resume(r.owner, r.routine);
        Input.released = false;
        time += deltaTime;
    }

    static void Each(Action<MonoBehaviour> send)
    {
        var live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in live) if (b != null && b.gameObject.activeSelf) send(b);
    }
}

public class WaitForSeconds(float seconds)
{
    public readonly float seconds = seconds;
}

public class AsyncOperation(int scene)
{
    public float progress { get; private set; }
    public bool isDone { get; private set; }
    public bool allowSceneActivation = true;

    // Each frame progress rises to 0.9 and holds there until activation is allowed; then the scene loads.
    internal void Advance()
    {
        if (progress < .9f) progress = Math.Min(.9f, progress + .3f);
        else if (allowSceneActivation) { isDone = true; Engine.loads.Remove(this); SceneManager.LoadScene(scene); }
    }
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    // Orthographic: the screen's height spans twice the size, centred on the camera.
    float unit => 2 * orthographicSize / Screen.height;
    public Vector3 ScreenToWorldPoint(Vector3 p) =>
        transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
    public Vector3 WorldToScreenPoint(Vector3 w)
    {
        var d = w - transform.position;
        return new(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
    }
}

public static class Screen { public static int width, height; }

public static class Input
{
    public static Vector3 mousePosition;
    public static bool multiTouchEnabled;
    internal static bool held, released;
    // The host presses or lets go of the mouse button; a release shows in the next frame.
    public static void SetMouseButton(bool down) { released = held && !down; held = down; }
    /// <summary>
    /// The button number is ignored here, so every button reads the one held state. Unity tracks
    /// each button separately.
    /// </summary>
    public static bool GetMouseButton(int button) => held;
    public static bool GetMouseButtonUp(int button) => released;
}

public static class Application
{
    public static int targetFrameRate;
    public static string loadedLevelName => SceneManager.GetActiveScene().name;
    public static void LoadLevel(string name) => SceneManager.LoadScene(name);
}

public class AudioClip : Object { }
public class Sprite : Object { }
public class ParticleSystem : Component { }
public class AudioSource : Component { public AudioClip clip; public bool loop, isPlaying; public void Play() => isPlaying = true; }
public class Animator : Component { public string trigger; public void SetTrigger(string name) => trigger = name; }

public class LineRenderer : Component
{
    public Vector3[] positions = { };
    public void SetVertexCount(int count) => Array.Resize(ref positions, count);
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
}

public class BoxCollider2D : Component { public Vector2 size = new(1, 1); }
public struct RaycastHit2D { public BoxCollider2D collider; public Vector2 point, normal; public float distance; }

public static class Physics2D
{
    public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => Engine.objects.Where(o => o.activeSelf)
        .Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).Select(b => Cast(b, origin, direction))
        .Where(h => h.collider != null).OrderBy(h => h.distance).ToArray();

    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction).FirstOrDefault();

    // Where the ray enters the box (slab test); no collider when it misses.
    static RaycastHit2D Cast(BoxCollider2D box, Vector2 origin, Vector2 direction)
    {
        direction.Normalize();
        // Only position and size are used here. Unity's BoxCollider2D also applies its offset and
        // the object's rotation and scale.
        Vector2 c = box.transform.position;
        float far = float.PositiveInfinity, tx = Slab(origin.x, direction.x, c.x, box.size.x / 2, ref far),
            ty = Slab(origin.y, direction.y, c.y, box.size.y / 2, ref far), near = Math.Max(0, Math.Max(tx, ty));
        return near <= far ? new RaycastHit2D { collider = box, point = origin + direction * near,
            normal = tx > ty ? new(-Math.Sign(direction.x), 0) : new(0, -Math.Sign(direction.y)), distance = near } : default;
    }

    static float Slab(float o, float d, float c, float half, ref float far)
    {
        float t1 = (c - half - o) / d, t2 = (c + half - o) / d;
        far = Math.Min(far, Math.Max(t1, t2));
        return Math.Min(t1, t2);
    }
}

public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
public class ExecuteInEditMode : Attribute { }
