/*
 * Checks the cannon's aiming, its scale toward a point, the shot's timing and the aim line's
 * bounce. It also checks how a GAF clip turns each object's state into quad vertices. xUnit
 * creates a new instance for each test, so the constructor rebuilds the game scene every time. The
 * mouse is driven through Input, and frames are run with Engine.Step, whose default frame is 0.02
 * seconds. Expected angles and points come from the 1080 by 1920 screen and the camera's default
 * size of 5.
 */
using GAF.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine's state is static, so tests run one at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CannonTests
{
    public CannonTests()
    {
        Scenes.Setup();
        // StopControl is static, and neither Setup nor a scene load clears it, so a test that set
        // it would leak into the next one.
        mainscript.StopControl = false;
        SceneManager.LoadScene("game");
    }

    // Holds the mouse at a screen point for a frame; the cannon at (0, -4) is at screen point (540, 192).
    static float AimAt(float x, float y)
    {
        Input.mousePosition = new(x, y, 0);
        Input.SetMouseButton(true);
        Engine.Step();
        return Scenes.cannon.transform.rotation.eulerAngles.z;
    }

    [Fact]
    public void Aim_turns_the_cannon_to_the_mouse()
    {
        // (640, 492) is 100 pixels right of and 300 pixels above the cannon's screen point, so the
        // expected angle is atan2(300, 100) = 71.565 degrees.
        Assert.Equal(71.565, AimAt(640, 492), 3);
    }

    [Fact]
    public void Aim_holds_while_controls_stop_or_the_game_is_not_playing_or_the_mouse_is_below_the_line()
    {
        // Each AimAt here starts from a fresh scene with no earlier aim, so 0 means the cannon did
        // not turn.
        mainscript.StopControl = true;
        Assert.Equal(0, AimAt(640, 492));
        mainscript.StopControl = false;
        GameEvent.Instance.GameStatus = GameState.Pause;
        Assert.Equal(0, AimAt(640, 492));
        GameEvent.Instance.GameStatus = GameState.Playing;
        Assert.Equal(0, AimAt(640, 100)); // world Y -4.48, below the line at -4
    }

    [Fact]
    public void SetFinalScale_aims_at_the_point_and_stretches_to_half_its_distance()
    {
        // The button is not held, so this frame only runs Start and Update with the mouse at the
        // screen centre, world (0, 0).
        Input.mousePosition = new(540, 960, 0);
        Engine.Step();
        // (3, 0) lies 3 right of and 4 above the cannon at (0, -4). That distance is 5, so half of
        // it is 2.5, and the angle is atan2(4, 3) = 53.13 degrees.
        Scenes.cannon.SetFinalScale(new(3, 0, 0));
        Assert.Equal(new Vector3(2.5f, 1, 0), Scenes.cannon.transform.localScale);
        Assert.Equal(53.13, Scenes.cannon.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void Shot_shakes_at_once_and_plays_the_clip_red_not_before_a_tenth_of_a_second()
    {
        Engine.Step();
        Scenes.cannon.PlayShootParticles();
        Assert.Equal("Shake", Scenes.cannon.GetComponent<Animator>().trigger);
        // Game time is 0.02 at the shot, and each step checks waits before adding its 0.06. The
        // checks therefore see 0.02, then 0.08, then 0.14, and a tenth of a second has only passed
        // at the third.
        Scenes.Steps(2, .06f);
        Assert.False(Scenes.flash.isPlaying);
        Engine.Step(.06f);
        Assert.True(Scenes.flash.isPlaying);
        Assert.Equal(0u, Scenes.flash.currentFrame);
        Assert.Equal(Color.red, Scenes.flash.settings.animationColorMultiplier);
    }

    [Fact]
    public void Clips_turn_each_state_into_quad_vertices()
    {
        Scenes.flash.gotoAndPlay(0);
        // The linear part maps (x, y) to (a x + c y, b x + d y) with a to d = 1, 2, 3, 4. For
        // example, (1, 0) goes to (1, 2), (1, 2) to (7, 10) and (0, 2) to (6, 8).
        Assert.Equal(new Vector3[] { new(0, 0, 0), new(1, 2, 0), new(7, 10, 0), new(6, 8, 0) }, Scenes.flash.frames[0][0].vertices);
        var baked = Scenes.Add<GAFBakedMovieClip>("Baked", Scenes.Frame);
        baked.settings.scale = 2;
        baked.settings.pivotOffset = new(.5f, .25f);
        baked.objects[1].impl.serializedProperties.offset = new(1, 1);
        // For the first vertex, (50, 25) / 50 = (1, -0.5) after negating Y. Adding offset (1, 1)
        // and pivot (0.5, 0.25) gives (2.5, 0.75), and the other vertices add the same shift to
        // the linear images above.
        baked.gotoAndPlay(0);
        // Translation: (50, 25) pixels at 50 pixels a unit, Y negated, plus offset and pivot.
        Assert.Equal(new Vector3[] { new(2.5f, .75f, 0), new(3.5f, 2.75f, 0), new(9.5f, 10.75f, 0), new(8.5f, 8.75f, 0) }, baked.frames[0][0].vertices);
    }

    [Fact]
    public void Clips_give_no_vertices_with_cacheStates_off()
    {
        var baked = Scenes.Add<GAFBakedMovieClip>("Baked", Scenes.Frame);
        // Both clip kinds are turned off, since each has its own settings.
        Scenes.flash.settings.cacheStates = false;
        baked.settings.cacheStates = false;
        Scenes.flash.gotoAndPlay(0);
        baked.gotoAndPlay(0);
        Assert.Null(Scenes.flash.frames[0][0].vertices);
        Assert.Null(baked.frames[0][0].vertices);
    }

    [Fact]
    public void Aim_line_ends_at_the_hit_with_three_vertices_at_a_border_and_two_otherwise()
    {
        var line = Scenes.line.GetComponent<LineRenderer>();
        // A ray from (0, -4.5) straight up enters the border's slab at y 5.5, distance 10, with
        // normal (0, -1). The third vertex lies 50 below that hit.
        Engine.Step();
        Assert.Equal(new Vector3[] { new(0, -4.5f, 0), new(0, 5.5f, 0), new(0, -44.5f, 0) }, line.positions);
        // With the tag changed, the same hit is expected to end the line without a bounce.
        Scenes.border.gameObject.tag = "Untagged";
        Engine.Step();
        Assert.Equal(new Vector3[] { new(0, -4.5f, 0), new(0, 5.5f, 0) }, line.positions);
    }
}
