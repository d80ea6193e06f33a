/*
 * Base class for xUnit tests: each test instance rebuilds and loads the scene, captures console
 * output and steps frames by hand. Parallel runs are disabled because Engine state, Console.Out
 * and the activity's call record are shared statics.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the start's scene, loaded, and drives it through the engine stand-in's frame loop.
public abstract class SceneTest
{
    protected StringWriter log;
    protected GameObject cube, video, cameraObject;

    protected SceneTest()
    {
        Reload();
    }

    protected void Reload()
    {
        Engine.NewScene();
        Program.BuildScene();
        // Output is redirected only after the scene is built, so log holds what Load and later
        // frames write.
        Console.SetOut(log = new StringWriter());
        Engine.Load();
        (cube, video, cameraObject) = (GameObject.Find("Cube"), GameObject.Find("Video"), GameObject.Find("Camera"));
    }

    protected MoveController Movement => cube.GetComponent<MoveController>();

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(seconds);
        }
    }

    // Frames in real time, for the scripts' own timers.
    protected static bool FramesUntil(Func<bool> done)
    {
        // Stops once done returns true or ten real seconds pass. The result is rechecked so a
        // timeout yields false.
        for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 10 && !done(); Thread.Sleep(20))
        {
            Engine.Frame(0.02f);
        }
        return done();
    }

    /// <summary>
    /// Argument arrays of each recorded activity call with this method name, in recorded order.
    /// </summary>
    protected static object[][] Calls(string method) => AndroidJavaObject.currentActivity.calls.Where(c => c.method == method).Select(c => c.args).ToArray();
}
