/*
 * Runs the cube's movement scripts frame by frame and checks where they take it. The movement
 * program is started, jumped to its last stages and followed through the calls it makes to the
 * app. The back-and-forward, circle and cross scripts are each begun and followed until they
 * change mode or disable themselves, with per-frame positions kept for bounds checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MotionTests : SceneTest
{
    private MoveBackAndForwardBehaviourScript BackAndForward => cube.GetComponent<MoveBackAndForwardBehaviourScript>();

    [Fact]
    public void TheMovementProgramStepsOnItsTimersAndStartsOverAfterStage61()
    {
        // One frame first, so the enabled scripts have run Start before the program begins.
        Frames(1);
        Movement.StartMovement();
        Assert.Equal(new object[] { "Move Start" }, Assert.Single(Calls("callback")));
        // Stage 1 turns on the back-and-forward script in mode 0.
        Assert.True(FramesUntil(() => Movement.stage == 1));
        Assert.True(BackAndForward.enabled);
        Assert.Equal(0, BackAndForward.mode);

        Movement.ResetMovement();
        Movement.StartMovement();
        // From stage 60 the program runs its last stages and starts over: the third callback call
        // says it finished, and the stage is back at 0.
        Movement.stage = 60;
        Assert.True(FramesUntil(() => Calls("callback").Length == 3));
        Assert.Equal(new object[] { "Move Finished" }, Calls("callback")[2]);
        Assert.Equal(0, Movement.stage);
    }

    [Fact]
    public void ResetMovementBeforeAnyTimerLogsTheErrorAndStillPlacesTheCube()
    {
        cube.transform.position = new Vector3(5, 5, 5);
        Movement.ResetMovement();
        Assert.Contains("NullReferenceException", log.ToString());
        // ResetMovement moves the cube from (5, 5, 5) to (0, 0, 100).
        Assert.Equal(new Vector3(0, 0, 100), cube.transform.position);
    }

    [Fact]
    public void BackAndForwardSwingsBetweenNearAndFarMovesToADepthAndToggles()
    {
        BackAndForward.Begin();
        float nearest = 100;
        // At most 400 frames in mode 0, keeping the smallest z: the swing must come at least as
        // close as near and end at far.
        for (int i = 0; i < 400 && BackAndForward.mode == 0; i++)
        {
            Frames(1);
            nearest = Math.Min(nearest, cube.transform.position.z);
        }
        Assert.True(nearest <= BackAndForward.near);
        Assert.Equal(BackAndForward.far, cube.transform.position.z, 1.5);

        // MoveTo(150) takes the cube to z ≈ 150 within 100 frames, then disables the script.
        BackAndForward.MoveTo(150);
        Frames(100);
        Assert.False(BackAndForward.enabled);
        Assert.Equal(150, cube.transform.position.z, 1.5);

        (BackAndForward.sprite_On, BackAndForward.sprite_Off) = (new SpriteRenderer(), new SpriteRenderer());
        BackAndForward.ChangeEnable();
        Assert.Equal((true, true, false), (BackAndForward.enabled, BackAndForward.sprite_On.enabled, BackAndForward.sprite_Off.enabled));
        BackAndForward.ChangeEnable();
        Assert.Equal((false, false, true), (BackAndForward.enabled, BackAndForward.sprite_On.enabled, BackAndForward.sprite_Off.enabled));
    }

    [Fact]
    public void CircleGoesOutRoundAndBackInEitherWay()
    {
        var cycle = cube.GetComponent<MoveCycleBehaviourScript>();
        foreach (int speed in new[] { 60, -60 })
        {
            cycle.speed = speed;
            cycle.Begin();
            var path = new List<Vector3>();
            for (int i = 0; i < 1000 && cycle.enabled; i++)
            {
                Frames(1, 0.02f);
                path.Add(cube.transform.position);
            }
            Assert.False(cycle.enabled);
            Assert.Equal(cycle.r, path.Max(p => p.x), 0.5);
            // Around the centre x = 0, y = 4: x reaches r, and x comes within 1 of −r and y within
            // 1 of 4 − r and 4 + r, ending near x = 0.
            Assert.True(path.Min(p => p.x) < -cycle.r + 1 && path.Min(p => p.y) < 4 - cycle.r + 1 && path.Max(p => p.y) > 4 + cycle.r - 1);
            Assert.Equal(0, cube.transform.position.x, 1.0);
        }
    }

    [Fact]
    public void CrossGoesRightLeftCentreThenUpDownCentre()
    {
        var cross = cube.GetComponent<MoveCrossBehaviourScript>();
        cross.Begin();
        var states = new List<int> { cross.state };
        var path = new List<Vector3>();
        for (int i = 0; i < 1000 && cross.enabled; i++)
        {
            Frames(1);
            path.Add(cube.transform.position);
            if (cross.state != states.Last())
            {
                states.Add(cross.state);
            }
        }
        // Only changes are kept, so the cross runs states 1 to 6 in order and ends at 0.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 0 }, states);
        Assert.True(path.Max(p => p.x) >= cross.lr && path.Min(p => p.x) <= -cross.lr);
        Assert.True(path.Max(p => p.y) >= cross.ud && path.Min(p => p.y) <= -cross.ud);
        Assert.Equal(0, cube.transform.position.x, 2.0);
        Assert.Equal(0, cube.transform.position.y, 2.0);
    }
}
