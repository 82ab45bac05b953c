// The host's part of the start: sets the screen and the build list, and builds each scene's objects in
// code, as its scene file would, when that scene becomes active.
using GAF.Core;
using GAF.Objects;
using GAFInternal.Core;
using GAFInternal.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each field keeps the last built instance. Every scene load kills the old objects, so a field
/// left from an earlier scene compares equal to null.
/// </summary>
public static class Scenes
{
    public static Slider slider;
    public static CannonScript cannon;
    public static GAFMovieClip flash;
    public static RefectionLine line;
    public static BoxCollider2D border;
    public static Background background;
    public static CoinRotate coin;
    public static AutoDestroy popup;

    // A fresh engine with the screen and the build list set.
    public static void Setup()
    {
        Engine.Reset();
        Screen.width = 1080;
        Screen.height = 1920;
        SceneManager.scenes = new[] { "loading", "map", "game" };
        // Every LoadScene, including one fired when an async load activates, kills all objects
        // first and then calls Build with the new scene.
        SceneManager.sceneLoaded = Build;
    }

    // An object with one component, its fields set while the object is inactive, as a scene file sets them.
    public static T Add<T>(string name, Action<T> set = null) where T : Component, new()
    {
        var go = new GameObject(name);
        // The object starts inactive, so Awake and OnEnable wait until set has filled the fields.
        // SetActive(true) then sends both.
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    public static void Steps(int frames, float deltaTime = .02f)
    {
        for (int i = 0; i < frames; i++) Engine.Step(deltaTime);
    }

    public static Camera MainCamera() => Add<Camera>("Main Camera", c => { c.gameObject.tag = "MainCamera"; c.transform.position = new(0, 0, -10); });

    // One object, a quad, in the clip's one frame.
    public static void Frame<T>(GAFMovieClipInternal<T> clip)
    {
        // The object is stored under key 1, the same number as the state's id below.
        clip.objects[1] = new GAFObject { initialVertices = new Vector3[] { new(0, 0, 0), new(1, 0, 0), new(1, 2, 0), new(0, 2, 0) } };
        // Coefficients 1, 2, 3, 4 and position (50, 25) are the inputs behind the vertex values
        // that the clip tests check.
        clip.frames.Add(new[] { new GAFObjectStateData { id = 1, a = 1, b = 2, c = 3, d = 4, localPosition = new(50, 25) } });
    }

    static void Build(Scene scene)
    {
        if (scene.name == "loading")
            LoadingScreen().LoadMap();
        if (scene.name == "map")
        {
            MainCamera().gameObject.AddComponent<CameraSize>();
            // Build index 2 is game in the list set in Setup.
            LoadingScreen().LoadLevel(2);
        }
        if (scene.name == "game")
            Game();
    }

    static Loading LoadingScreen() => Add<Loading>("Loading", l => l.slide = slider = Add<Slider>("Slider"));

    static void Game()
    {
        // The background tests expect level 45 to show snow with the first particle system. The
        // aim tests treat -4 as the line below which the mouse does not aim.
        Add<mainscript>("mainscript", m => { m.currentLevel = 45; m.lowerLineAngle = -4; });
        Add<GameEvent>("GameEvent", e => e.GameStatus = GameState.Playing);
        var camera = MainCamera().gameObject;
        // The popup sound test expects only the first of these two sources to be used.
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AudioSource>();
        // It is added after both sources, so they already exist when its Awake and OnEnable run.
        camera.AddComponent<AudioManager>();
        background = Add<Background>("Background", b =>
        {
            b.gameObject.AddComponent<Image>();
            b.pictures = new[] { new Sprite { name = "hills" }, new Sprite { name = "desert" }, new Sprite { name = "snow" } };
            // Each nested Add activates its particle object at once, so the array is full before
            // the background itself is activated.
            b.Particles = new[] { Add<ParticleSystem>("Snowfall"), Add<ParticleSystem>("Fireflies") };
        });
        cannon = Add<CannonScript>("Cannon", c =>
        {
            c.transform.position = new(0, -4, 0);
            c.gameObject.AddComponent<Animator>();
            flash = Add<GAFMovieClip>("Flash", Frame);
            // Parenting happens inside set, so the clip is already the cannon's child when the
            // cannon's Awake and OnEnable run.
            flash.transform.parent = c.transform;
        });
        // The 20 by 1 box centred at y 6 has its lower edge at y 5.5, where the aim line is
        // expected to hit.
        border = Add<BoxCollider2D>("Border", b => { b.gameObject.tag = "Border"; b.transform.position = new(0, 6, 0); b.size = new(20, 1); });
        line = Add<RefectionLine>("AimLine", r =>
        {
            r.gameObject.AddComponent<LineRenderer>();
            // Origin starts at the line's own position, (0, -4.5), which the aim line test expects
            // as the first vertex.
            r.transform.position = new(0, -4.5f, 0);
            r.Origin = new GameObject("Origin");
            r.Origin.transform.position = r.transform.position;
            r.raycastObject = new GameObject("Aim");
        });
        coin = Add<CoinRotate>("Coin");
        // The popup test expects it gone once half a second of game time has passed.
        popup = Add<AutoDestroy>("Popup", p => p.sec = .5f);
    }
}
