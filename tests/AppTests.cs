/*
 * Checks that loading the scene applies the start-up settings and tells the app once that Unity
 * loaded.
 */
using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
    [Fact]
    public void SetFpsAppliesTheStartUpSettingsAtLoad()
    {
        (Application.targetFrameRate, Screen.sleepTimeout, Input.backButtonLeavesApp) = (-1, 0, false);
        // Set to other values first, so only the reload can make the asserts pass.
        Reload();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.True(Input.backButtonLeavesApp);
    }

    [Fact]
    public void InstanceTellsTheAppOnceThatUnityLoaded()
    {
        Assert.Single(Calls("unityCallback"));
    }
}
