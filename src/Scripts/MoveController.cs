/*
 * Runs a fixed 61-stage motion schedule for the cube by switching its back-and-forth, circling and
 * cross movement components. A System.Timers.Timer marks the end of each stage. Its handler only
 * raises changeState; once start_move is set, Update stops that timer and calls ChangeState, which
 * advances stage, starts the next movement and arms a timer for that stage's length. StartMovement
 * begins with a 5000 ms lead-in, StopTime and ResetMovement halt the schedule and put the cube
 * back at (0, 0, 100), and Message reports start and finish to the Android activity.
 */
using System;
using System.Timers;
using UnityEngine;

public class MoveController : MonoBehaviour
{
    /// <summary>
    /// Must carry MoveBackAndForwardBehaviourScript, MoveCycleBehaviourScript and
    /// MoveCrossBehaviourScript; each movement helper looks them up with GetComponent on every
    /// call.
    /// </summary>
    public GameObject cube;
    public int stage = 0;

    public bool start_move = false;
    /// <summary>
    /// Set from the timer thread and consumed by Update on the main thread, where all the Unity
    /// calls are made.
    /// </summary>
    private bool changeState = false;

    private Timer timer = null;
    /// <summary>
    /// True while a timer is armed and has not yet fired; ResetTimer creates no new timer while it
    /// is set.
    /// </summary>
    private bool timer_now = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!start_move)
        {
            return;
        }

        // Cleared first so that one timer tick advances exactly one stage.
        if (changeState)
        {
            changeState = false;

            // Stops the timer that just fired, since a Timer repeats by default; ChangeState then
            // arms a new one.
            timer.Stop();
            
            ChangeState();
        }
    }

    private void OnPlay()
    {

    }

    private void OnTimerHandler(object source, ElapsedEventArgs args)
    {
        Debug.Log("Timer");
        changeState = true;
        timer_now = false;
    }

    /// <summary>
    /// Odd stages 1 to 59 run a movement and even stages 2 to 60 hold the cube near for 5000 ms.
    /// Stages 3, 9, 33 and 39 circle for 9000 ms at alternating speeds 60 and -60, stages 15, 21,
    /// 45 and 51 run the cross for 20000 ms, and the other 22 odd stages run back-and-forth for
    /// 15000 ms. One pass from stage 1 to 60 takes 150 + 36 + 80 + 330 = 596 seconds of timer time.
    /// </summary>
    private void ChangeState()
    {
        Debug.Log("====================================stage:" + stage);

        stage++;
        // Wraps to stage 1 whenever stage passes 61; stage 61 itself hands back to 0 through
        // OnMoveFinished.
        if (stage>61)
        {
            stage = 1;
        }

        if (stage == 1)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 2)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 3)
        {
            Circle(60);
            ResetTimer(9000);
        }
        else if (stage == 4)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 5)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 6)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 7)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 8)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 9)
        {
            Circle(-60);
            ResetTimer(9000);
        }
        else if (stage == 10)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 11)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 12)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 13)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 14)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 15)
        {
            Cross();
            ResetTimer(20000);
        }
        else if (stage == 16)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 17)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 18)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 19)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 20)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 21)
        {
            Cross();
            ResetTimer(20000);
        }
        else if (stage == 22)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 23)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 24)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 25)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 26)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 27)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 28)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 29)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 30)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 31)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 32)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 33)
        {
            Circle(60);
            ResetTimer(9000);
        }
        else if (stage == 34)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 35)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 36)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 37)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 38)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 39)
        {
            Circle(-60);
            ResetTimer(9000);
        }
        else if (stage == 40)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 41)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 42)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 43)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 44)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 45)
        {
            Cross();
            ResetTimer(20000);
        }
        else if (stage == 46)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 47)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 48)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 49)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 50)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 51)
        {
            Cross();
            ResetTimer(20000);
        }
        else if (stage == 52)
        {
            StayNear();
            ResetTimer(5000);
        }
        else if (stage == 53)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 54)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 55)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 56)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 57)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 58)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 59)
        {
            BackAndForward();
            ResetTimer(15000);
        }
        else if (stage == 60)
        {
            StayNear();
            ResetTimer(5000);
        }

        else if (stage == 61)
        {
            // End of the schedule: OnMoveFinished puts stage back to 0 and reports completion. The
            // handler has already cleared timer_now, so a 600000 ms (ten minute) timer is armed,
            // and the next tick starts again at stage 1.
            StayNear();
            OnMoveFinished();
            ResetTimer(600000);
        }
    }

    /// <summary>
    /// The millisecond value is only used when a new timer is created; while timer_now is set, the
    /// call just logs and leaves the pending timer running.
    /// </summary>
    private void ResetTimer(int millisecond)
    {
        Debug.Log("=====================ResetTimer "+ millisecond);
        if (!timer_now)
        {
           timer_now = true;
           timer = new Timer(millisecond);
           timer.Elapsed += new ElapsedEventHandler(OnTimerHandler);
           timer.Start();
        }
    }

    /// <summary>
    /// Stops circling and oscillation; MoveTo(100) then re-enables the back-and-forth component to
    /// travel to depth 100 and switch itself off on arrival.
    /// </summary>
    private void StayNear()
    {
        cube.GetComponent<MoveCycleBehaviourScript>().End();
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().End();
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().MoveTo(100);
    }

    private void StayFar()
    {
        cube.GetComponent<MoveCycleBehaviourScript>().End();
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().MoveTo(1100);
    }

    private void PrepareCircle()
    {
        cube.GetComponent<MoveCycleBehaviourScript>().End();
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().End();
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().MoveTo(200);
    }

    /// <summary>
    /// Begin only switches to oscillation if the back-and-forth component is disabled at this
    /// moment, that is, once the previous MoveTo has arrived and called End.
    /// </summary>
    private void BackAndForward()
    {
        cube.GetComponent<MoveCycleBehaviourScript>().End();
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().Begin();
    }

    /// <summary>
    /// The move to depth 200 and the circle run together, both moving the same transform each
    /// frame; the sign of speed sets the circle's direction.
    /// </summary>
    private void Circle(int speed)
    {
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().MoveTo(200);
        cube.GetComponent<MoveCycleBehaviourScript>().speed = speed;
        cube.GetComponent<MoveCycleBehaviourScript>().Begin();
    }

    /// <summary>
    /// Only ResetMovement and StopTime end the cross component from this class; otherwise it
    /// switches itself off when its path completes.
    /// </summary>
    private void Cross()
    {
        cube.GetComponent<MoveBackAndForwardBehaviourScript>().MoveTo(200);
        cube.GetComponent<MoveCrossBehaviourScript>().Begin();
    }

    /// <summary>
    /// Stage 0 makes the first tick land on stage 1. A second call while a timer is pending, as
    /// when both ReadyToPlay and FirstFrameReady start movement, only resets stage and repeats the
    /// message, without arming another timer.
    /// </summary>
    private void OnMoveStart()
    {
        stage = 0;
        ResetTimer(5000);
        Message("Move Start");
    }

    private void OnMoveFinished()
    {
        stage = 0;
        Message("Move Finished");
        timer.Stop();
    }

    /// <summary>
    /// Leaves the schedule idle until the next StartMovement; unlike StopTime, it does not change
    /// Time.timeScale.
    /// </summary>
    public void ResetMovement()
    {
        Debug.Log("ResetMovement");
        start_move = false;
        changeState = false;
        timer_now = false;
        stage = 0;
        // If no timer exists yet, timer.Stop() throws before the End calls run; the exception is
        // only logged, and the position reset below still happens.
        try
        {
            timer.Stop();
            cube.GetComponent<MoveBackAndForwardBehaviourScript>().End();
            cube.GetComponent<MoveCrossBehaviourScript>().End();
            cube.GetComponent<MoveCycleBehaviourScript>().End();
        }catch(Exception e)
        {
            Debug.Log(e);
        }
     
        cube.transform.position = new Vector3(0, 0, 100);

    }

    /// <summary>
    /// Like ResetMovement, but it also freezes Time.timeScale; the System.Timers timer runs on
    /// wall-clock time regardless of timeScale, which is why it is stopped explicitly.
    /// </summary>
    public void StopTime()
    {
        Debug.Log("StopMovement");
        start_move = false;
        changeState = false;
        timer_now = false;
        stage = 0;
        
        try
        {
            timer.Stop();
            Time.timeScale = 0f;
            cube.GetComponent<MoveBackAndForwardBehaviourScript>().End();
            cube.GetComponent<MoveCrossBehaviourScript>().End();
            cube.GetComponent<MoveCycleBehaviourScript>().End();
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

        cube.transform.position = new Vector3(0, 0, 100);
    }

    /// <summary>
    /// Order matters: start_move lets Update react to ticks, OnMoveStart arms the 5000 ms lead-in
    /// timer, and timeScale is restored to 1 after a StopTime.
    /// </summary>
    public void StartMovement()
    {
        Debug.Log("StartMovement");
        start_move = true;

        OnMoveStart();
        
        try
        {
            timer.Start();
            Time.timeScale = 1f;


        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

        
        // With the lead-in timer still pending, this finds timer_now set and changes nothing.
        ResetTimer(5000);

    }

    /// <summary>
    /// Calls the Java method callback with m on the activity class's static currentActivity; any
    /// failure, such as running outside Android, is swallowed.
    /// </summary>
    public void Message(string m)
    {

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.Welrovio.TDMVideo.UnityPlayerActivity");
            Debug.Log("jc value:" + jc);
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("callback", m);

        }
        catch (Exception)
        {
        }

    }
}
