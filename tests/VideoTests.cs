/*
 * Tests the video object's message interface (Init, Pause, Play, Stop, SeekTo, GetCurrentTime,
 * SetVolume). Each test sends messages, steps frames, then checks the player, the cube's
 * MoveController, Time.timeScale, calls made on the activity and the captured log. Every test
 * starts from a freshly loaded scene built by the base constructor.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using Xunit;

public class VideoTests : SceneTest
{
    private MediaPlayer Player => video.GetComponent<MediaPlayer>();

    [Fact]
    public void InitPlaysTheFileTellsTheAppItsLengthAndQuitsAtItsEnd()
    {
        video.SendMessage("Init", "clip.mp4");
        Frames(2);
        Assert.Contains(new object[] { "Move Start" }, Calls("callback"));
        // Exactly one length report is sent, and 2000 is its only argument.
        Assert.Equal(new object[] { 2000f }, Assert.Single(Calls("unityVideoTimeback")));
        Assert.Contains("First frame ready", log.ToString());
        Assert.True(Movement.start_move);
        Assert.False(Engine.quit);

        // With the earlier two, this makes 23 frames of 0.1 s, or 2.3 s of frame time, which
        // carries playback past the end.
        Frames(21);
        Assert.Contains("FinishedPlaying close", log.ToString());
        Assert.Equal(0, Player.Info.GetDurationMs());
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AMissingFileGivesTheErrorEventAndNoMovement()
    {
        video.SendMessage("Init", "missing.mp4");
        Frames(3);
        Assert.Contains("111Error: Error", log.ToString());
        Assert.Empty(Calls("callback"));
        Assert.False(Movement.start_move);
    }

    [Fact]
    public void PauseHoldsVideoAndMovementPlayResumesStopResets()
    {
        video.SendMessage("Init", "clip.mp4");
        Frames(5);
        video.SendMessage("Pause");
        // Time is sampled right after Pause, so the next five frames must leave it unchanged.
        float paused = Player.Control.GetCurrentTimeMs();
        Frames(5);
        Assert.Equal(paused, Player.Control.GetCurrentTimeMs());
        Assert.Equal(0, Time.timeScale);
        Assert.False(Movement.start_move);

        video.SendMessage("Play");
        Frames(5);
        Assert.True(Player.Control.GetCurrentTimeMs() > paused);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Movement.start_move);

        // The cube is moved away first, so Stop's reset to (0, 0, 100) shows.
        cube.transform.position = new Vector3(10, 20, 30);
        video.SendMessage("Stop");
        Assert.Equal(new Vector3(0, 0, 100), cube.transform.position);
        Assert.False(Movement.start_move);
        Assert.Equal(0, Player.Info.GetDurationMs());
    }

    [Fact]
    public void SeekToMovesTheClockThatGetCurrentTimeReadsAndSetVolumeReachesThePlayer()
    {
        video.SendMessage("Init", "clip.mp4");
        Frames(3);
        // Arguments arrive as strings, and the test expects them parsed as floats.
        video.SendMessage("SeekTo", "1.25");
        // SendMessage returns GetCurrentTime's result, read with no frame after the seek.
        Assert.Equal(1.25f, video.SendMessage("GetCurrentTime"));
        video.SendMessage("SetVolume", "0.25");
        Assert.Equal(0.25f, Player.Control.GetVolume());
    }
}
