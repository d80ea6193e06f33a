/*
 * Checks the gaze button that toggles the depth-of-field effect, the effect's focus values
 * reaching its material, and the surroundings controller that holds the camera in place and
 * switches scenes, driving frames and sending messages as the app would.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;
using Xunit;

public class CameraTests : SceneTest
{
    private RenderAfterPostEffect Effect => cameraObject.GetComponent<RenderAfterPostEffect>();

    [Fact]
    public void AGazeHeldOver100FramesClicksOnceAndSwapsTheImage()
    {
        var button = GameObject.Find("Button");
        var script = button.GetComponent<ButtonScript>();
        // A gaze held 100 frames hasn't clicked yet; the 101st frame clicks, turning the effect
        // off and the image to the off sprite.
        button.SendMessage("OnEnter");
        Frames(100);
        Assert.True(Effect.enabled);
        Frames(1);
        Assert.False(Effect.enabled);
        Assert.Same(script.offSprite, button.GetComponent<Image>().sprite);

        button.SendMessage("OnEnter");
        Frames(50);
        // A gaze cut off after 50 frames never clicks, however long the wait after.
        button.SendMessage("OnExit");
        Frames(200);
        Assert.False(Effect.enabled);
    }

    [Fact]
    public void TheFocusFollowsTheTargetIntoTheEffectsMaterial()
    {
        Frames(1);
        // The cube is 100 ahead of the camera, with near 0.3 and far 1000: (100 − 0.3) / (1000 −
        // 0.3) × 1.7 ≈ 0.1695, checked to 4 places.
        Assert.Equal((100 - 0.3f) / (1000 - 0.3f) * 1.7f, Effect.focalDistanceN, 4);
        // m_Material is private, so it is read by reflection.
        var material = (Material)typeof(RenderAfterPostEffect).GetField("m_Material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Effect);
        Assert.Equal(Effect.focalDistanceN, material.GetFloat("focalDistance01"));
        Assert.Equal(Effect.offsetDistance, material.GetFloat("_OffsetDistance"));
    }

    [Fact]
    public void WithoutAShaderTheEffectTurnsItselfOff()
    {
        Effect.shader = null;
        Frames(1);
        Assert.False(Effect.enabled);
    }

    [Fact]
    public void SurroundingsHoldTheCameraAndChangeSceneShowsOneWithItsSky()
    {
        var surroundings = cameraObject.GetComponent<SurroundingController>();
        var camera = cameraObject.GetComponent<Camera>();
        // A camera moved to (1, 2, 3) is back at the origin after one frame, with positional and
        // automatic XR tracking both off.
        camera.transform.position = new Vector3(1, 2, 3);
        Frames(1);
        Assert.True(InputTracking.disablePositionalTracking);
        Assert.True(XRDevice.autoXRCameraTrackingDisabled[camera]);
        Assert.Equal(new Vector3(0, 0, 0), camera.transform.position);

        bool[] Shown() => new[] { surroundings.s1, surroundings.s2, surroundings.s3, surroundings.s4 }.Select(s => s.activeSelf).ToArray();
        cameraObject.SendMessage("ChangeScene", "2");
        Assert.Equal(new[] { false, true, false, false }, Shown());
        Assert.Same(surroundings.sky2, camera.GetComponent<Skybox>().material);
        // Both "1" and the out-of-range "5" show S1 with sky1.
        foreach (string index in new[] { "1", "5" })
        {
            cameraObject.SendMessage("ChangeScene", index);
            Assert.Equal(new[] { true, false, false, false }, Shown());
            Assert.Same(surroundings.sky1, camera.GetComponent<Skybox>().material);
        }
    }
}
