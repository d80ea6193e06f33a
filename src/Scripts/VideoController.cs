/*
 * Connects an AVPro Video MediaPlayer to the cube's MoveController so the motion schedule follows
 * playback. Init opens a URL with auto-start. OnVideoEvent starts movement when the video is
 * ready, reports its length in milliseconds to the Android activity once playback starts, and
 * quits the application when playback finishes. Play and Pause pair the player with StartMovement
 * and StopTime, and the time methods convert between seconds and the player's milliseconds.
 */
using System;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

public class VideoController : MonoBehaviour
{
    public MediaPlayer mp;
    public Slider sliderVideo;
    public Slider sliderSource;
    public TextMesh text_Time;
    public GameObject cube;
    public AudioSource source;
    public bool isShow;
    private int sec, min, totalSec, totalMin;
    private float time, totalTime, time_Count, time_Current;
    public float numBer = 20;
    // Start is called before the first frame update
    void Start()
    {
        mp.Events.AddListener(OnVideoEvent);
        sliderVideo.value = 0;
        // Puts the cube at its rest position before any video is opened.
        cube.GetComponent<MoveController>().ResetMovement();

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void Stop(string t)
    {
        cube.GetComponent<MoveController>().ResetMovement();
        mp.Control.Stop();
        mp.CloseVideo();
    }
    public void Init(string url)
    {
        Debug.Log("Init start"+url);
        mp.m_AutoStart = true;
        mp.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, url, true);
    }
    public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        
        switch (et)
        {
            case MediaPlayerEvent.EventType.ReadyToPlay:
                Debug.Log("ReadyToPlay");
                mp.Control.Play();
                // Movement is also started on FirstFrameReady; that second call only resets the
                // stage count.
                cube.GetComponent<MoveController>().StartMovement();

                break;
            case MediaPlayerEvent.EventType.Started:
                Debug.Log("video length" + mp.Info.GetDurationMs());
                try
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("unityVideoTimeback", mp.Info.GetDurationMs());
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
                
                break;

            case MediaPlayerEvent.EventType.FirstFrameReady:
                Debug.Log("First frame ready");
                cube.GetComponent<MoveController>().StartMovement();
                break;

            case MediaPlayerEvent.EventType.FinishedPlaying:
                Debug.Log("FinishedPlaying close");

                mp.Control.CloseVideo();
                Application.Quit();
                break;
            case MediaPlayerEvent.EventType.Error:
                Debug.Log("111Error: " + et.ToString());
                break;
        }
        Debug.Log("222Event: " + et.ToString());
    }

    public void Play(string t)
    {
        cube.GetComponent<MoveController>().StartMovement();
        mp.Control.Play();
    }

    /// <summary>
    /// StopTime clears the stage count and recentres the cube, so a later Play restarts the
    /// schedule from its 5000 ms lead-in instead of resuming.
    /// </summary>
    public void Pause(string t)
    {
        mp.Control.Pause();
        cube.GetComponent<MoveController>().StopTime();
    }

    public float GetCurrentTime(string t)
    {

        // Milliseconds to seconds: 12500 ms returns 12.5.
        return mp.Control.GetCurrentTimeMs() * 0.001f;
    }

    public void SeekTo(float t)
    {
        // Seconds to milliseconds: SeekTo(12.5) seeks to 12500 ms.
        t *= 1000;
        mp.Control.Seek(t);
    }

    public void SetVolume(float t)
    {
        mp.Control.SetVolume(t);
    }
}
