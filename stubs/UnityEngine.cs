// Stand-in for the Unity engine, which cannot be had here: only the members that the scripts, the
// start and the tests call. Vector3 and Quaternion are System.Numerics'. Engine is the host's side:
// scenes, the frame loop, 2D physics and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;
using Quaternion = System.Numerics.Quaternion;
using Vector3 = System.Numerics.Vector3;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type requiredComponent)
    {
    }
}

public class CreateAssetMenuAttribute : Attribute
{
}

public enum KeyCode
{
    R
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

    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.X, v.Y);
    public override string ToString() => $"({x:0.00}, {y:0.00})";
}

public class Object
{
    public string name;

    /// <summary>
    /// Copies only the components on the object itself, shallowly, so child objects are not cloned
    /// and fields still point at the original's objects. Unity clones the whole hierarchy and
    /// redirects references within it to the copies.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
        clone.SetActive(false);
        clone.transform.position = original.transform.position;
        clone.transform.rotation = original.transform.rotation;
        foreach (var component in original.Components.Skip(1))
        {
            var copy = (Component)component.MemberwiseClone();
            if (copy is MonoBehaviour script)
            {
                script.Awoken = script.Started = false;
            }
            clone.Add(copy);
        }
        clone.SetActive(original.activeSelf);
        return clone;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> Components = new();
    public string tag = "Untagged";
    public readonly Transform transform;
    private bool _active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)Add(new Transform());
        Engine.Objects.Add(this);
    }

    public bool activeSelf => _active;
    public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

    internal Component Add(Component component)
    {
        component.gameObject = this;
        Components.Add(component);
        Engine.Wake(component);
        return component;
    }

    /// <summary>
    /// Deactivating stops the object's coroutines but sends no OnDisable, whereas Unity calls
    /// OnDisable on deactivation.
    /// </summary>
    public void SetActive(bool value)
    {
        if (_active == value)
        {
            return;
        }
        _active = value;
        if (value)
        {
            Wake();
        }
        else
        {
            Engine.Routines.RemoveAll(r => !r.Owner.gameObject.activeInHierarchy);
        }
    }

    internal void Wake()
    {
        Components.ToList().ForEach(Engine.Wake);
        Engine.Objects.Where(o => o.transform.parent == transform && o._active).ToList().ForEach(o => o.Wake());
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    /// <summary>
    /// A plain field in this stub: changing it calls neither OnEnable nor OnDisable, unlike Unity's
    /// enabled property.
    /// </summary>
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool Awoken;
    internal bool Started;

    public void StartCoroutine(IEnumerator routine)
    {
        var running = new Routine { Owner = this, Body = routine };
        Engine.Routines.Add(running);
        Engine.Resume(running);
    }

    internal void Call(string method, params object[] args)
    {
        var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (found?.Invoke(this, args) is IEnumerator routine)
        {
            StartCoroutine(routine);
        }
    }
}

public class ScriptableObject : Object
{
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.Identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + Vector3.Transform(localPosition, parent.rotation);
        set => localPosition = parent == null ? value : Vector3.Transform(value - parent.position, Quaternion.Inverse(parent.rotation));
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 right => Vector3.Transform(Vector3.UnitX, rotation);

    public void Rotate(float xAngle, float yAngle, float zAngle) =>
        localRotation *= Quaternion.CreateFromYawPitchRoll(yAngle * MathF.PI / 180, xAngle * MathF.PI / 180, zAngle * MathF.PI / 180);

    public void Translate(Vector3 translation) => position += Vector3.Transform(translation, rotation);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

// A box of the given size centred on its object, as BoxCollider2D is.
public class Collider2D : Behaviour
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Animator : Component
{
    public readonly Dictionary<string, object> Parameters = new();

    // Stands in for a clip's animation event: a bool parameter turning true calls the named method.
    public readonly Dictionary<string, string> Events = new();

    public void SetFloat(string name, float value) => Parameters[name] = value;

    public void SetBool(string name, bool value)
    {
        var was = Parameters.TryGetValue(name, out var old) && (bool)old;
        Parameters[name] = value;
        if (value && !was && Events.TryGetValue(name, out var method))
        {
            Engine.Send(gameObject, method);
        }
    }
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// Every frame counts as exactly 0.02 s of scaled time, while Unity's deltaTime is the measured
    /// frame time.
    /// </summary>
    public static float deltaTime => Engine.Step * timeScale;
}

public static class Input
{
    public static readonly Dictionary<string, float> Axes = new();

    // Buttons and keys (by KeyCode name) held in this frame: the host sets both before a frame.
    public static readonly HashSet<string> Held = new();
    internal static HashSet<string> HeldBefore = new();

    /// <summary>
    /// Returns the held value at once with no smoothing, and 0 for an axis never fed. Unity's
    /// GetAxis smooths keyboard input and throws for an axis that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);
    public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    public static bool GetButton(string buttonName) => Held.Contains(buttonName);
    public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !HeldBefore.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    public static bool anyKeyDown => Held.Any(GetButtonDown);
}

public static class Random
{
    private static readonly System.Random _random = new();

    public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
}

public static class Cursor
{
    public static bool visible = true;
}

public static class Application
{
    public static void Quit() => Engine.Quit = true;
}

public class WaitForSeconds
{
    internal readonly float Seconds;

    public WaitForSeconds(float seconds) => Seconds = seconds;
}

public class WaitForSecondsRealtime : WaitForSeconds
{
    public WaitForSecondsRealtime(float time) : base(time)
    {
    }
}

public class Routine
{
    public MonoBehaviour Owner;
    public IEnumerator Body;
    public double Left;
    public bool Realtime;
}

// The player's side: the host registers scenes in build order, loads one and runs frames of 0.02 s.
public static class Engine
{
    public const float Step = 0.02f;
    public static readonly List<GameObject> Objects = new();
    public static readonly List<(string Name, Action Build)> Scenes = new();
    public static int Scene;
    public static Button Selected;
    public static bool Quit;
    internal static bool Loading;
    public static readonly List<Routine> Routines = new();
    private static HashSet<(Collider2D, Collider2D)> _touching = new();
    internal static int Next = -1;

    public static void Load(int buildIndex)
    {
        Objects.ForEach(o => Send(o, "OnDestroy"));
        Objects.Clear();
        Routines.Clear();
        _touching.Clear();
        Selected = null;
        Next = -1;
        Scene = buildIndex;
        Loading = true;
        Scenes[buildIndex].Build();
        Loading = false;
        Objects.Where(o => o.transform.parent == null).ToList().ForEach(o => o.Wake());
    }

    public static void Frame()
    {
        Routines.ForEach(r => r.Left -= r.Realtime ? Step : Time.deltaTime);
        Run("Start", false);
        if (Time.timeScale > 0)
        {
            Run("FixedUpdate", true);
            Physics();
        }
        if (Input.GetButtonDown("Submit") && Selected != null)
        {
            Selected.onClick.Invoke();
        }
        Run("Update", true);
        foreach (var routine in Routines.ToList())
        {
            if (Routines.Contains(routine) && routine.Left < 1e-6)
            {
                Resume(routine);
            }
        }
        Input.HeldBefore = new HashSet<string>(Input.Held);
        if (Next >= 0)
        {
            Load(Next);
        }
    }

    // Awake and OnEnable for a script on an active object, once the scene is built.
    internal static void Wake(Component component)
    {
        if (component is MonoBehaviour script && script.gameObject.activeInHierarchy && !Loading)
        {
            if (!script.Awoken)
            {
                script.Awoken = true;
                script.Call("Awake");
            }
            if (script.enabled)
            {
                script.Call("OnEnable");
            }
        }
    }

    internal static void Send(GameObject target, string method, params object[] args) =>
        target.Components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(method, args));

    internal static void Resume(Routine routine)
    {
        if (!routine.Body.MoveNext())
        {
            Routines.Remove(routine);
            return;
        }
        var wait = routine.Body.Current as WaitForSeconds;
        routine.Realtime = wait is WaitForSecondsRealtime;
        routine.Left = wait?.Seconds ?? 0;
    }

    // Calls the method on each enabled script of an active object that has had its Start, or not.
    private static void Run(string method, bool started)
    {
        var scripts = Objects.ToList().SelectMany(o => o.Components.ToList()).OfType<MonoBehaviour>();
        foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy && s.enabled && s.Started == started))
        {
            script.Started = true;
            script.Call(method);
        }
    }

    private static List<T> Active<T>() where T : Component =>
        Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

    /// <summary>
    /// Colliders that overlap are never pushed apart, and only the Enter messages are sent. Unity's
    /// 2D physics resolves solid contacts and also sends Stay and Exit messages.
    /// </summary>
    private static void Physics()
    {
        foreach (var body in Active<Rigidbody2D>())
        {
            body.velocity.y -= 9.81f * body.gravityScale * Step;
            body.transform.position += body.velocity * Step;
        }
        var colliders = Active<Collider2D>();
        var touching = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(b => Overlap(a, b)).Select(b => (a, b))).ToHashSet();
        var entered = touching.Except(_touching).ToList();
        _touching = touching;
        foreach (var (a, b) in entered)
        {
            Enter(a, b, a.isTrigger || b.isTrigger);
            Enter(b, a, a.isTrigger || b.isTrigger);
        }
    }

    private static bool Overlap(Collider2D a, Collider2D b)
    {
        var distance = Vector3.Abs(a.transform.position - b.transform.position) * 2;
        return distance.X < a.size.x + b.size.x && distance.Y < a.size.y + b.size.y
            && (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null;
    }

    private static void Enter(Collider2D self, Collider2D other, bool trigger) => Send(self.gameObject,
        trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
}
