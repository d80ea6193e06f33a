/*
 * Drives an object along its z axis between the near and far depths. Begin starts an endless
 * back-and-forth pass (mode 0) that pauses for five seconds at the far end. MoveTo sends it to one
 * depth (modes 1 and 2) and then switches the component off through End. Update does nothing while
 * mode is negative.
 */
using UnityEngine;
using System.Timers;

public class MoveBackAndForwardBehaviourScript : MonoBehaviour
{
    public int speed = 12;
    public int far = 200;
    public int near = 30;

    /// <summary>
    /// -1 idle, 0 oscillating, 1 moving to a deeper destination, 2 moving to a shallower one.
    /// </summary>
    public int mode = -1;
    public float depth;
    public int destination;

    public SpriteRenderer sprite_On;
    public SpriteRenderer sprite_Off;

    private Timer timer;

    void Start()
    {
        depth = transform.position.z;
        destination = near;

        if (sprite_Off == null || sprite_On == null)
        {
            return;
        }
        sprite_Off.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (mode < 0)
        {
            return;
        }
        depth = transform.position.z;

        // Steps at speed units per second and can pass the target by up to one frame's step, which
        // is why the arrival tests below use >= and <=.
        if (depth > destination)
        {
            transform.Translate(Vector3.back * speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }

        if (mode == 0)
        {
            // Reaching far parks the object: mode -1 halts motion, and Stay's timer sets mode back
            // to 0 after 5000 ms, heading toward near.
            if (depth >= far)
            {
                mode = -1;
                destination = near;
                Stay(5000);
            }
            if (depth <= near)
            {
                destination = far;
            }
        }
        else
        {
            if (depth >= destination && mode == 1)
            {
                destination = far;
                End();
            }
            if (depth <= destination && mode == 2)
            {
                destination = near;
                End();
            }
        }
    }

    public void MoveTo(int d)
    {
        this.enabled = true;
        destination = d;
        depth = transform.position.z;
        if (depth < destination)
        {
            mode = 1;
        }
        else
        {
            mode = 2;
        }
    }

    /// <summary>
    /// Only acts on a disabled component, so calling it while a MoveTo is still travelling leaves
    /// that move in place.
    /// </summary>
    public void Begin()
    {
        if (this.enabled)
        {
            return;
        }
        mode = 0;
        this.enabled = true;
    }

    public void End()
    {
        if (!this.enabled)
        {
            return;
        }
        mode = -1;
        this.enabled = false;
    }

    public void ChangeEnable()
    {
        if (sprite_Off == null || sprite_On == null)
        {
            return;
        }
        if (this.enabled)
        {
            this.enabled = false;
            sprite_Off.enabled = true;
            sprite_On.enabled = false;
        }
        else
        {
            this.enabled = true;
            sprite_Off.enabled = false;
            sprite_On.enabled = true;
        }
    }

    private void Stay(int millisecond)
    {
        timer = new Timer(millisecond);
        timer.Elapsed += new ElapsedEventHandler(OnTimerHandler);
        timer.Start();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this handler only writes
    /// mode, which Update reads on the next frame.
    /// </summary>
    private void OnTimerHandler(object source, ElapsedEventArgs args)
    {
        mode = 0; timer.Stop();
    }
}
