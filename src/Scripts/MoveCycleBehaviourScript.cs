/*
 * Makes one orbit in three phases. It steps r/30 units left per frame until realR reaches r, then
 * orbits the point (0, 4, 0) about the z axis at speed degrees per second until 360 degrees either
 * way, then steps back right and disables itself.
 */
using UnityEngine;

public class MoveCycleBehaviourScript : MonoBehaviour
{
    public int speed = 15;
    public int r = 240;
    private float degree;
    public int realR;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Integer division: the default r of 240 gives 8 units per frame, so 30 frames out and 30
        // back, regardless of frame time.
        int step = r/30;

        if(degree == 0 && realR < r)
        {
            transform.Translate(Vector3.left * step);
            realR += step;
        }else if( degree>=360 || degree<=-360)
        {
            if (realR > 0)
            {
                transform.Translate(Vector3.right * step);
                realR -= step;
            }
            else
            {
                degree = 0;
                End();
            }
        }
        else
        {
            transform.RotateAround(new Vector3(0, 4, 0), new Vector3(0, 0, 1), speed * Time.deltaTime);
            // Counter-rotates by the same angle so the object's own orientation stays fixed while
            // it orbits.
            transform.Rotate(new Vector3(0, 0, -1), speed * Time.deltaTime);
            degree += speed * Time.deltaTime;
            realR = r;
        }
    }


    public void Begin()
    {
        if (this.enabled)
        {
            return;
        }
        this.enabled = true;
        degree = 0;
        realR = 0;


    }

    public void End()
    {
        if (!this.enabled)
        {
            return;
        }
        this.enabled = false;
    }
}
