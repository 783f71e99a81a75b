// The start: Unity's part as host. It builds the game's scenes from code, as the scene loader would,
// runs frames with the input read from standard input, and prints the game's state after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FMOD.Studio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Makes number formatting culture-independent, so printed values such as (5.00, -3.29) use
        // a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The scene list must be filled before Load, which indexes it by build number; 0 builds
        // the Menu.
        Register();
        Engine.Load(0);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Feed(line));
        }
    }

    // In build order.
    public static void Register()
    {
        // Clearing first lets each test call this again without the list growing. A scene's
        // position in the list is its build index, so Load(1) builds the Arena.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("Menu", Menu));
        Engine.Scenes.Add(("Arena", Arena));
        // Both winner screens lead to Credits, and Credits leads back to Menu.
        Engine.Scenes.Add(("RedWinner", () => EndScreen("Credits")));
        Engine.Scenes.Add(("BlueWinner", () => EndScreen("Credits")));
        Engine.Scenes.Add(("Credits", () => EndScreen("Menu")));
    }

    // Runs one input line: "N: Axis=value, Button" holds that input for N frames; "click Name" clicks
    // the active button Name, then runs one frame. Returns the status line.
    public static string Feed(string line)
    {
        EventInstance.Started.Clear();
        // GameObject.Find sees only active objects, so a button under a hidden parent cannot be
        // clicked; a missing name or component is skipped silently. The click then runs one frame
        // with nothing held.
        if (line.StartsWith("click "))
        {
            GameObject.Find(line.Substring(6).Trim())?.GetComponent<Button>()?.onClick.Invoke();
            line = "";
        }
        var frames = 1;
        var colon = line.IndexOf(':');
        // A count before the colon repeats the input: "70:" runs 70 frames with nothing held,
        // while "Mouse X=0.5" has no colon and runs one frame.
        if (colon > 0)
        {
            frames = int.Parse(line.Substring(0, colon));
            line = line.Substring(colon + 1);
        }
        // Input is replaced, not merged, so anything not named on this line is released. Since
        // HeldBefore copies Held after each frame, a button held across "3: Fire1" is down only in
        // the first of the three frames.
        Input.Axes.Clear();
        Input.Held.Clear();
        foreach (var item in line.Split(',').Select(i => i.Trim()).Where(i => i != ""))
        {
            var pair = item.Split('=');
            // Exactly one '=' makes an axis: "Horizontal1=-1" sets axis Horizontal1 to -1. Any
            // other item, including one with two '=', is a held button or key name.
            if (pair.Length == 2)
            {
                Input.Axes[pair[0].Trim()] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            }
            else
            {
                Input.Held.Add(item);
            }
        }
        for (var i = 0; i < frames && !Engine.Quit; i++)
        {
            Engine.Frame();
        }
        return Status();
    }

    private static string Status()
    {
        var parts = new List<string> { SceneManager.GetActiveScene().name, $"timeScale {Time.timeScale}" };
        foreach (var plane in Engine.Objects.Where(o => o.GetComponent<Health>() != null))
        {
            var body = plane.GetComponent<Rigidbody2D>();
            // Parameters has no entry until a script sets one, so Vertical prints 0 and ManDown
            // False before then.
            var animator = plane.GetComponent<Animator>().Parameters;
            // The sign of transform.right.X gives the facing: Blue starts turned 180° about Y, so
            // its right is (-1, 0, 0) and it prints left.
            parts.Add($"{plane.name} active {plane.activeSelf} at {(Vector2)plane.transform.position} v{body.velocity}"
                + $" facing {(plane.transform.right.X > 0 ? "right" : "left")} gravity {body.gravityScale}"
                + $" health {Health(plane.name):0.00}"
                + $" Vertical {animator.GetValueOrDefault("Vertical", 0f)} ManDown {animator.GetValueOrDefault("ManDown", false)}"
                + $" Movement {plane.GetComponent<Movement>().enabled} Shooting {plane.GetComponent<Shooting>().enabled}");
        }
        // Named also finds inactive objects, so the Arena is recognised by TheMenu even while the
        // pause menu is hidden; other scenes print neither part.
        if (Named("TheMenu") is { } menu)
        {
            parts.Add($"bullets {Bullets.Count}");
            parts.Add($"pause menu {(menu.activeSelf ? "shown" : "hidden")}");
        }
        if (Engine.Selected != null)
        {
            parts.Add($"selected {Engine.Selected.gameObject.name}");
        }
        parts.Add($"cursor {(Cursor.visible ? "visible" : "hidden")} | BoopTheSnoot {Achievments.BoopTheSnoot}");
        parts.Add($"sounds [{string.Join(", ", EventInstance.Started.Distinct())}]");
        return string.Join(" | ", parts);
    }

    public static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// Needs the plane's slider object, named like RedSlider; where it is absent the lookup returns
    /// null and this throws.
    /// </summary>
    public static float Health(string plane) => Named(plane + "Slider").GetComponent<Slider>().value;

    // Pooled bullets in flight.
    public static List<GameObject> Bullets => Engine.Objects.Where(o => o.activeSelf && o.GetComponent<Projectile>() != null).ToList();

    // Sets a script's serialized fields, as the scene loader does: name, value, name, value...
    private static T Set<T>(T script, params object[] fields)
    {
        // Arguments come in name–value pairs looked up on the static type T. Each value must fit
        // its field: "_healtPerSec", 2 stores an int. A name not found on T makes GetField return
        // null, and SetValue then throws.
        for (var i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(script, fields[i + 1]);
        }
        return script;
    }

    /// <summary>
    /// The position is the box's centre and the size its full extent, so WallOfDeath at y -7 with
    /// height 2 spans y -8 to -6.
    /// </summary>
    private static GameObject Box(string name, float x, float y, float width, float height, bool trigger)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector2(x, y);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The parent is set before localPosition, so the offset is in the parent's frame: Blue's fire
    /// point at local (1, 0), under a plane at x 4 turned 180° about Y, lands at x 3.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector2(x, y);
        return child;
    }

    /// <summary>
    /// With a parent, the button sits at the parent's origin as its child, so hiding the parent, as
    /// TheMenu is hidden, keeps the button from being found and clicked.
    /// </summary>
    private static Button Button(string name, Action onClick, GameObject parent = null)
    {
        var button = (parent == null ? new GameObject(name) : Child(parent, name, 0, 0)).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    private static void Menu()
    {
        // ManageScene is not attached to any object, so the engine never calls its Awake, Start or
        // Update; its methods serve only as click handlers.
        var manageScene = new ManageScene();
        var play = Button("Play", () => manageScene.ChangeScene("Arena"));
        Button("Quit", manageScene.QuitGame);
        Set(play.gameObject.AddComponent<SelectButtons>(), "_emptyButton", Button("Empty", () => { }));
    }

    /// <summary>
    /// Engine.Wake does nothing while Loading is set, so fields assigned after AddComponent are in
    /// place before any Awake; Load wakes the root objects after the build.
    /// </summary>
    private static void Arena()
    {
        var manageScene = new ManageScene();
        var bullet = Box("Bullet", 0, 0, 0.2f, 0.2f, true);
        // The template stays inactive, so Program.Bullets never counts it and physics never moves
        // it.
        bullet.SetActive(false);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Projectile>();
        var pool = new GameObject("Pool").AddComponent<ObjectPooler>();
        pool.objectToPool = bullet;
        pool.amountToPool = 5;
        var red = Plane("Red", -4, "1", "RedDeath");
        var blue = Plane("Blue", 4, "2", "BlueDeath");
        Box("WallOfDeath", 0, -7, 40, 2, true).AddComponent<WallOfDeathDeadliness>();
        var menu = new GameObject("TheMenu");
        var pauseMenu = Set(new GameObject("PauseMenu").AddComponent<PauseMenu>(), "_theMenu", menu, "_player1", red, "_player2", blue);
        Button("Resume", pauseMenu.Resume, menu);
        Button("Restart", manageScene.ReloadScene, menu);
        Button("Menu", () => manageScene.ChangeScene("Menu"), menu);
        new GameObject("CheatCodes").AddComponent<CheatCodes>();
    }

    private static GameObject Plane(string name, float x, string player, string death)
    {
        var plane = Box(name, x, 0, 1.5f, 1, false);
        plane.tag = "Player";
        if (x > 0)
        {
            // Only the plane on the right is turned, so it faces left; facingRight is true only
            // for the plane at negative x.
            plane.transform.Rotate(0, 180, 0);
        }
        var slider = Child(plane, name + "Slider", 0, 1).AddComponent<Slider>();
        // Setting the world rotation stores the inverse of the parent's turn as the local
        // rotation, so Blue's slider starts facing right despite its plane's 180° turn.
        slider.transform.rotation = System.Numerics.Quaternion.Identity;
        slider.maxValue = 10;
        var firePoint = Child(plane, name + "FirePoint", 1, 0);
        plane.AddComponent<Rigidbody2D>();
        // Turning ManDown true sends the death method named here (RedDeath or BlueDeath) to every
        // script on the plane.
        plane.AddComponent<Animator>().Events["ManDown"] = death;
        Set(plane.AddComponent<Health>(), "_sliderOfLife", slider, "_audioClip", "event:/Hit");
        // The player suffix picks the input names: Red reads Horizontal1, Vertical1, Fire1 and
        // Fix1, and Blue the names ending in 2.
        Set(plane.AddComponent<Movement>(), "_horizontal", "Horizontal" + player, "_vertical", "Vertical" + player,
            "_slider", slider, "facingRight", x < 0);
        Set(plane.AddComponent<Shooting>(), "_firePoint", firePoint.transform, "_fireButton", "Fire" + player,
            "_audioClip", "event:/Shoot");
        Set(plane.AddComponent<FixItFelix>(), "_healtPerSec", 2, "_fixItButton", "Fix" + player, "_audioClip", "event:/Fix");
        Set(plane.AddComponent<RamThePlane>(), "_ramDamage", 2, "_audioClip", "event:/Ram");
        return plane;
    }

    /// <summary>
    /// Each end screen is a single EverythingGoes object, given the name of the scene that follows
    /// it.
    /// </summary>
    private static void EndScreen(string nextScene) =>
        Set(new GameObject("EverythingGoes").AddComponent<EverythingGoes>(), "_scene", nextScene);
}
