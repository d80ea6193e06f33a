// The start: does the Android app's part. Builds the scene in code as Unity's scene would (blank placeholders for art),
// runs the engine stand-in's frame loop, and hands each line "OBJECT METHOD [ARG]" of standard input to
// GameObject.Find(OBJECT).SendMessage(METHOD, ARG) on the next frame, as UnitySendMessage does.
using System;
using System.Collections.Concurrent;
using System.Threading;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Wires every script's fields by hand in place of a scene file; it must run before
    /// Engine.Load, because Load calls Awake and OnEnable only on scripts already in the scene.
    /// </summary>
    public static void BuildScene()
    {
        var cube = new GameObject("Cube");
        // The cube sits 100 ahead on z, turned half round the z axis: AngleAxis(180, forward)
        // halves the angle to 90°, giving a rotation of about (0, 0, 1, 0).
        cube.transform.SetPositionAndRotation(new Vector3(0, 0, 100), Quaternion.AngleAxis(180, Vector3.forward));
        cube.AddComponent<MoveController>().cube = cube;
        // The movement scripts start disabled, so they get Awake at load but no OnEnable, Start or
        // Update until something enables them.
        cube.AddComponent<MoveBackAndForwardBehaviourScript>().enabled = false;
        cube.AddComponent<MoveCycleBehaviourScript>().enabled = false;
        cube.AddComponent<MoveCrossBehaviourScript>().enabled = false;

        var surroundings = new GameObject[4];
        var skies = new Material[4];
        for (int i = 0; i < 4; i++)
        {
            // Only S1 starts active, and GameObject.Find skips inactive objects, so S2 to S4 can't
            // be found by name until shown.
            surroundings[i] = new GameObject("S" + (i + 1));
            surroundings[i].SetActive(i == 0);
            skies[i] = new Material(Shader.Find("Skybox/6 Sided")) { name = "sky" + (i + 1) };
        }

        var cameraObject = new GameObject("Camera");
        var camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<Skybox>().material = skies[0];
        cameraObject.AddComponent<SetFPS>();
        var effect = cameraObject.AddComponent<RenderAfterPostEffect>();
        effect.shader = Shader.Find("DepthOfField");
        effect.camera = camera;
        effect.target = cube;
        // Surroundings and skies go in the same order, so index n pairs Sn with skyn.
        var surrounding = cameraObject.AddComponent<SurroundingController>();
        surrounding.camera = camera;
        (surrounding.s1, surrounding.s2, surrounding.s3, surrounding.s4) = (surroundings[0], surroundings[1], surroundings[2], surroundings[3]);
        (surrounding.sky1, surrounding.sky2, surrounding.sky3, surrounding.sky4) = (skies[0], skies[1], skies[2], skies[3]);

        var video = new GameObject("Video");
        var videoController = video.AddComponent<VideoController>();
        videoController.mp = video.AddComponent<MediaPlayer>();
        videoController.cube = cube;
        // These are made directly rather than with AddComponent, so they belong to no game object.
        videoController.sliderVideo = new Slider();
        videoController.sliderSource = new Slider();
        videoController.text_Time = new TextMesh();
        videoController.source = new AudioSource();

        var button = new GameObject("Button");
        var buttonScript = button.AddComponent<ButtonScript>();
        (buttonScript.onSprite, buttonScript.offSprite, buttonScript.cameraEffect) = (new Sprite(), new Sprite(), effect);
        // The image starts on the on sprite, matching the effect, which starts enabled.
        button.AddComponent<Image>().sprite = buttonScript.onSprite;
        // A click flips the effect, whatever its state.
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick, callback = data => effect.enabled = !effect.enabled };
        button.AddComponent<EventTrigger>().triggers.Add(entry);
    }

    public static void Main()
    {
        BuildScene();
        var commands = new ConcurrentQueue<string>();
        // Console.ReadLine blocks, so a background thread fills a thread-safe queue that the frame
        // loop drains; being a background thread, it doesn't keep the process alive once the loop
        // ends.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                commands.Enqueue(line);
            }
            // A null line marks the end of input, which the loop turns into Application.Quit.
            commands.Enqueue(null);
        }) { IsBackground = true }.Start();

        Engine.Load();
        Engine.Run(() =>
        {
            // Every line queued so far runs before the next frame, in the order it was read.
            while (commands.TryDequeue(out string line))
            {
                if (line == null)
                {
                    // Quit only sets the flag; Run still finishes this frame, then stops.
                    Application.Quit();
                    return;
                }
                try
                {
                    // At most three parts, so the argument keeps its spaces: "Camera ChangeScene
                    // 2" gives Camera, ChangeScene and 2.
                    string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                    // An unknown or inactive object gives null from Find, and a one-word line has
                    // no method name; both throw into the catch below.
                    object result = GameObject.Find(words[0]).SendMessage(words[1], words.Length > 2 ? words[2] : null);
                    // Void methods, and methods no script has, give null and print nothing.
                    if (result != null)
                    {
                        Console.WriteLine(result);
                    }
                }
                catch (Exception e)
                {
                    // Only the message is logged, and the rest of the queue still runs.
                    Debug.Log(e.Message);
                }
            }
        });
    }
}
