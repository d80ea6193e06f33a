/*
 * Moves the object along a cross-shaped path: in x out to lr, across to -lr and back to 0, then in
 * y to ud, to -ud and back to 0, after which it disables itself. Begin restarts the path at state
 * 1, and End sets state 0, which no branch of Update handles.
 */
using UnityEngine;

public class MoveCrossBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// With the defaults (lr 50, ud 30, speed 15), the path covers 200 units in x and 120 in y,
    /// about 21 seconds.
    /// </summary>
    public int speed = 15;
    public int lr = 50;
    public int ud = 30;
    public int state = 1;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Each step moves along a local axis (Translate's default Space.Self) at speed units per
        // second, while the switch tests read world position; a state ends on the first frame past
        // its bound without snapping to it.
        if (state == 1)
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime);
            float x = transform.position.x;
            Debug.Log(" state= " + state);
            Debug.Log(" x= " + x);
            if (x >= lr)
            {
                state = 2;
            }
        }
        else if (state == 2)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
            float x = transform.position.x;
            Debug.Log(" state= " + state);
            Debug.Log(" x= " + x);
            if (x <= -lr)
            {
                state = 3;
            }
        }
        else if (state == 3)
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime);
            if (transform.position.x >= 0)
            {
                state = 4;
            }
        }
        else if (state == 4)
        {
            transform.Translate(Vector3.down * speed * Time.deltaTime);
            if (transform.position.y >= ud)
            {
                state = 5;
            }
        }
        else if (state == 5)
        {
            transform.Translate(Vector3.up * speed * Time.deltaTime);
            if (transform.position.y <= -ud)
            {
                state = 6;
            }
        }
        else if (state == 6)
        {
            transform.Translate(Vector3.down * speed * Time.deltaTime);
            if (transform.position.y >= 0)
            {
                End();
            }
        }
    }

    public void Begin()
    {
        if (this.enabled)
        {
            return;
        }
        state = 1;
        this.enabled = true;
    }

    public void End()
    {
        if (!this.enabled)
        {
            return;
        }
        state = 0;
        this.enabled = false;
    }
}
