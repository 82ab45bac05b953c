/*
 * Checks the background's picture and particles by level, the map camera's size and frame rate,
 * and the loading screen's slider and scene switch. It also checks the popup sound, the popup's
 * timed removal, the coin's spin and the demo scene controller. The constructor only resets the
 * engine, so each test loads the scene it needs. Every scene load runs Scenes' Build, unless a
 * test swaps in its own sceneLoaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    public SceneTests() => Scenes.Setup();

    static string ActiveScene => SceneManager.GetActiveScene().name;
    static string Picture => Scenes.background.GetComponent<Image>().sprite.name;
    static bool[] Particles => Scenes.background.Particles.Select(p => p.gameObject.activeSelf).ToArray();

    // Enables the background again at another level.
    static void Level(int level)
    {
        // Turning the object off and on sends OnEnable again but not Awake, so the background
        // reads the new level without a scene reload.
        mainscript.Instance.currentLevel = level;
        Scenes.background.gameObject.SetActive(false);
        Scenes.background.gameObject.SetActive(true);
    }

    static float MapCameraSize()
    {
        // The first Step after the load runs Start, then Update, on the new camera.
        SceneManager.LoadScene("map");
        Engine.Step();
        return Camera.main.orthographicSize;
    }

    static void Click()
    {
        Input.SetMouseButton(true);
        Engine.Step();
        // Letting go only sets the release flag, so the second Step is the one in which
        // GetMouseButtonUp reads true.
        Input.SetMouseButton(false);
        Engine.Step();
    }

    [Fact]
    public void Background_shows_the_levels_picture_and_particles()
    {
        SceneManager.LoadScene("game");
        // Scenes builds the game at level 45.
        Assert.Equal("snow", Picture);
        Assert.Equal(new[] { true, false }, Particles);
    }

    [Fact]
    public void Background_picture_changes_after_level_20_and_particles_only_within_their_ranges()
    {
        SceneManager.LoadScene("game");
        Level(20);
        Assert.Equal("hills", Picture);
        Level(21);
        Assert.Equal("desert", Picture);
        Level(100);
        Level(39);
        // Level 100 is set first, so the expected states at 39 do not depend on the order of the
        // changes.
        Assert.Equal(new[] { false, true }, Particles);
        Level(40);
        Level(101);
        Assert.Equal(new[] { true, false }, Particles);
    }

    [Fact]
    public void Map_camera_sets_60_frames_a_second_and_the_size_for_the_screen()
    {
        // 1080 by 1920 is a 9:16 screen.
        Assert.Equal(13.6f, MapCameraSize());
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void Camera_size_changes_only_for_a_listed_ratio_on_the_map()
    {
        Screen.width = 1000;
        // With a 1000-pixel width, the camera keeps the default size 5 that the Camera type starts
        // with.
        Assert.Equal(5, MapCameraSize());
        Screen.width = 1080;
        SceneManager.LoadScene("game");
        // The same component on a game-scene camera is expected to leave the size alone.
        Camera.main.gameObject.AddComponent<CameraSize>();
        Engine.Step();
        Assert.Equal(5, Camera.main.orthographicSize);
    }

    [Fact]
    public void Loading_follows_the_async_progress_a_second_later_and_activates_at_0_9()
    {
        SceneManager.LoadScene("loading");
        // Two half-second steps take game time to 1 before the slider is first checked.
        Scenes.Steps(2, .5f);
        Scenes.Steps(2);
        Assert.Equal(.3f, Scenes.slider.value);
        Scenes.Steps(2);
        Assert.Equal(1, Scenes.slider.value);
        Assert.Equal("loading", ActiveScene);
        // The switch to map happens inside this Step's Advance call, not earlier.
        Engine.Step();
        Assert.Equal("map", ActiveScene);
    }

    [Fact]
    public void Fake_loading_fills_the_slider_to_one_then_loads_the_level()
    {
        var loading = Scenes.Add<Loading>("Loading", l => { l.Fake = true; l.slide = Scenes.Add<Slider>("Slider"); });
        loading.LoadLevel(2);
        // Game time is 1 after this step and 1.5 after the next fifty steps of 0.01.
        Engine.Step(1);
        Scenes.Steps(50, .01f);
        Assert.Equal(.5, loading.slide.value, 3);
        Assert.NotEqual("game", ActiveScene);
        Scenes.Steps(60, .01f);
        Assert.Equal(1, loading.slide.value);
        Assert.Equal("game", ActiveScene);
    }

    [Fact]
    public void Popup_sound_plays_once_on_the_main_cameras_first_audio_source()
    {
        SceneManager.LoadScene("game");
        Engine.Step();
        var sources = Camera.main.GetComponents<AudioSource>();
        // Setting loop first shows that PlayPopUpAudio is expected to turn looping off.
        sources[0].loop = true;
        var clip = new AudioClip();
        AudioManager.Instance.PlayPopUpAudio(clip);
        Assert.Same(clip, sources[0].clip);
        Assert.True(sources[0].isPlaying && !sources[0].loop && !sources[1].isPlaying);
    }

    [Fact]
    public void Popup_is_gone_sec_seconds_after_it_is_enabled_and_not_before()
    {
        SceneManager.LoadScene("game");
        // A half-second timer started at time 0 is checked at 0, 0.2 and 0.4, each before the step
        // adds its 0.2. It first passes in the fourth step, at 0.6.
        Scenes.Steps(3, .2f);
        Assert.True(Scenes.popup != null);
        Engine.Step();
        Assert.True(Scenes.popup == null);
    }

    [Fact]
    public void Coin_turns_5_degrees_about_Y_each_frame()
    {
        SceneManager.LoadScene("game");
        // Two Updates at 5 degrees each give 10 about Y.
        Scenes.Steps(2);
        Assert.Equal(new Vector3(0, 10, 0), Scenes.coin.transform.rotation.eulerAngles);
    }

    [Fact]
    public void Demo_scene_loads_by_name_and_a_click_goes_back_to_Main_but_not_in_Main()
    {
        GAFSceneController controller = null;
        SceneManager.sceneLoaded = s => controller = Scenes.Add<GAFSceneController>("Controller");
        // Main is not in the build list, so its index is -1, but LoadScene by name still builds it
        // through the swapped sceneLoaded.
        SceneManager.LoadScene("Main");
        var main = controller;
        Click();
        // A reload would kill the first controller and make it equal null, so this shows that the
        // click in Main loaded nothing.
        Assert.True(main != null);
        controller.RunDemoScene("Tanks");
        Assert.Equal("Tanks", Application.loadedLevelName);
        // Each load kills the old controller, so controller now refers to the one built for Tanks.
        Click();
        Assert.Equal("Main", Application.loadedLevelName);
    }
}
