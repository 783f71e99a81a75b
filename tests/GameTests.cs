/*
 * Drives the game through the same Feed calls as the console host, then checks scenes, planes,
 * bullets, sounds and menu state. Engine, Input, Time and the achievement flag are static, so the
 * constructor resets what the tests rely on. Each frame counts 0.02 s, so a line like "70:" is 1.4
 * s of play. A button held across a multi-frame line is pressed only in its first frame, which is
 * why empty lines separate repeated presses.
 */
using FMOD.Studio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests are in one class: each starts in the start's Arena.
public class GameTests
{
    /// <summary>
    /// Loads the Arena by build index and runs one empty frame, so every script has had Start
    /// before the test's own input arrives.
    /// </summary>
    public GameTests()
    {
        Program.Register();
        Achievments.BoopTheSnoot = false;
        Engine.Quit = false;
        Engine.Load(1);
        Program.Feed("");
    }

    private static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void AxesFlyThePlaneAndReversingTurnsIt()
    {
        var red = Program.Named("Red");
        Program.Feed("2: Horizontal1=1, Vertical1=-1");
        Assert.Equal("(5.00, -3.29)", red.GetComponent<Rigidbody2D>().velocity.ToString());
        Assert.Equal(-3f, red.GetComponent<Animator>().Parameters["Vertical"]);
        Program.Feed("Horizontal1=-1");
        Assert.True(red.transform.right.X < -0.99f);
        Assert.True(Program.Named("RedSlider").transform.right.X > 0.99f);
    }

    [Fact]
    public void RedShootsBlue()
    {
        // Held for one frame only, so the shot is a single button-down; the 70 idle frames after
        // it give the bullet 1.4 s to reach Blue.
        Program.Feed("Fire1");
        var bullet = Assert.Single(Program.Bullets);
        Assert.Equal(Program.Named("RedFirePoint").transform.position, bullet.transform.position);
        Assert.Contains("event:/Shoot", EventInstance.Started);
        Program.Feed("70:");
        Assert.Equal(9, Program.Health("Blue"));
        Assert.False(bullet.activeSelf);
    }

    [Fact]
    public void BlueShotDownMakesRedTheWinner()
    {
        var animator = Program.Named("Blue").GetComponent<Animator>();
        // Ten hits of one point each empty a slider whose maximum is 10.
        for (var i = 0; i < 10; i++)
        {
            Program.Feed("Fire1");
            Program.Feed("70:");
        }
        Assert.Equal(true, animator.Parameters["ManDown"]);
        Assert.Equal("RedWinner", Scene);
    }

    [Fact]
    public void RepairHealsAGroundedPlane()
    {
        // Fire2 is Blue's fire button, so this shot hits Red.
        Program.Feed("Fire2");
        Program.Feed("70:");
        Assert.Contains("gravity 1 health 9.36 Vertical 0 ManDown False Movement False Shooting False", Program.Feed("10: Fix1"));
        Assert.Contains("event:/Fix", EventInstance.Started);
        Assert.Contains("gravity 1.5 health 9.40 Vertical 0 ManDown False Movement True Shooting True", Program.Feed(""));
    }

    [Fact]
    public void RammingCostsBothAndPushesEachBack()
    {
        Program.Feed("70: Horizontal1=1");
        Assert.Equal(8, Program.Health("Red"));
        Assert.Equal(8, Program.Health("Blue"));
        Assert.True(Program.Named("Red").transform.position.X < 1.5f);
        Assert.Equal(6, Program.Named("Blue").transform.position.X, 3);
        Assert.True(Achievments.BoopTheSnoot);
    }

    [Fact]
    public void TheWallOfDeathKills()
    {
        // Two seconds of diving bring Red down to the WallOfDeath trigger, which spans y -8 to -6.
        Program.Feed("100: Vertical1=-1");
        Assert.Equal("BlueWinner", Scene);
    }

    [Fact]
    public void CancelPausesAndCancelOrResumeUndoesIt()
    {
        foreach (var resume in new[] { "Cancel", "click Resume" })
        {
            Program.Feed("Cancel");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Program.Named("TheMenu").activeSelf);
            Assert.False(Program.Named("Red").activeSelf || Program.Named("Blue").activeSelf);
            // Cancel was held in the previous frame, so without this empty line the next Cancel
            // would not be a fresh press and would not resume.
            Program.Feed("");
            Program.Feed(resume);
            Assert.Equal(1, Time.timeScale);
            Assert.False(Program.Named("TheMenu").activeSelf);
            Assert.True(Program.Named("Red").activeSelf && Program.Named("Blue").activeSelf);
            Program.Feed("");
        }
    }

    [Fact]
    public void RReloadsTheArena()
    {
        Program.Feed("10: Horizontal1=1");
        Program.Feed("R");
        Assert.Equal("Arena", Scene);
        Assert.Equal(-4, Program.Named("Red").transform.position.X);
    }

    [Fact]
    public void SceneButtonsChangeReloadAndQuit()
    {
        var red = Program.Named("Red");
        Program.Feed("Cancel");
        Program.Feed("click Restart");
        Assert.NotSame(red, Program.Named("Red"));
        Program.Feed("Cancel");
        Program.Feed("click Menu");
        Assert.Equal("Menu", Scene);
        Program.Feed("click Play");
        Assert.Equal("Arena", Scene);
        // Loads the Menu directly to reach its Quit button.
        Engine.Load(0);
        Program.Feed("click Quit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void MenuSelectionFollowsMouseAndKeys()
    {
        Engine.Load(0);
        Program.Feed("");
        Assert.Equal("Play", Engine.Selected.gameObject.name);
        Assert.False(Cursor.visible);
        Program.Feed("Mouse X=0.5");
        Assert.Equal("Empty", Engine.Selected.gameObject.name);
        Assert.True(Cursor.visible);
        Program.Feed("Vertical=1");
        Assert.Equal("Play", Engine.Selected.gameObject.name);
        Assert.False(Cursor.visible);
        Program.Feed("Submit");
        Assert.Equal("Arena", Scene);
    }

    [Fact]
    public void EndScreensTakeAKeyAfterTheWaitOrMoveOnAfterTenSeconds()
    {
        Engine.Load(2);
        // This early press does not leave the screen; after 150 idle frames (3 s), a new press
        // does.
        Program.Feed("Fire1");
        Program.Feed("150:");
        Assert.Equal("RedWinner", Scene);
        Program.Feed("Fire1");
        Assert.Equal("Credits", Scene);
        // Frame subtracts elapsed time before it runs Start, so a wait begun from Start loses
        // nothing in its first frame: 500 frames count down only 499 × 0.02 = 9.98 s of ten
        // seconds, and the next frame finishes it.
        Program.Feed("500:");
        Assert.Equal("Credits", Scene);
        Assert.Single(Engine.Routines);
        Program.Feed("");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void AShotWithEveryBulletInFlightFiresNothing()
    {
        for (var i = 0; i < 5; i++)
        {
            Program.Feed("Fire1");
            Program.Feed("3:");
        }
        // Five shots three frames apart use all five pooled bullets, so this sixth shot finds none
        // free and no Shoot sound starts.
        Program.Feed("Fire1");
        Assert.Equal(5, Program.Bullets.Count);
        Assert.Empty(EventInstance.Started);
    }

    [Fact]
    public void AMissedBulletIsBackInThePoolAfterThreeSecondsOfPlay()
    {
        Program.Feed("Horizontal1=-1");
        Program.Feed("Fire1");
        Program.Feed("Cancel");
        // A scaled wait begun in the Fire1 frame counts down only in frames that start at
        // timeScale 1: the first Cancel frame and the 148 after the second, 149 × 0.02 = 2.98 s.
        // The last frame therefore reaches three seconds.
        Program.Feed("100:");
        Program.Feed("Cancel");
        Program.Feed("148:");
        Assert.Single(Program.Bullets);
        Program.Feed("");
        Assert.Empty(Program.Bullets);
    }
}
