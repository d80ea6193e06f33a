/*
 * Keeps the camera fixed at the origin regardless of head pose, and switches between four
 * environments: ChangeScene activates one of s1 to s4 and the matching skybox material.
 */
using UnityEngine;
using UnityEngine.XR;

public class SurroundingController : MonoBehaviour
{
    public Camera camera;
    public GameObject s1, s2, s3, s4;
    private bool lockCamera;
    public Material sky1,sky2,sky3,sky4;
    
    // Start is called before the first frame update
    void Start()
    {

        InputTracking.disablePositionalTracking = true;
        // With automatic XR tracking off for this camera, Update's per-frame reset is what holds
        // its pose.
        XRDevice.DisableAutoXRCameraTracking(camera,true);
    }

    // Update is called once per frame
    void Update()
    {
        // Quaternion (0, 0, 0, 180) has zero x, y and z, a scaled identity, so the camera keeps
        // its default facing.
        camera.transform.SetPositionAndRotation(new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 180));
    }
    void ChangeScene(string index)
    {
        // Only the strings "1" to "4" match; any other value leaves the active environment and
        // skybox unchanged.
        if (index == "1")
        {
            s1.SetActive(true);
            s2.SetActive(false);
            s3.SetActive(false);
            s4.SetActive(false);
            camera.GetComponent<Skybox>().material = sky1;
        }
        if (index == "2")
        {
            s1.SetActive(false);
            s2.SetActive(true);
            s3.SetActive(false);
            s4.SetActive(false);
            camera.GetComponent<Skybox>().material = sky2;
        }
        if (index == "3")
        {
            s1.SetActive(false);
            s2.SetActive(false);
            s3.SetActive(true);
            s4.SetActive(false);
            camera.GetComponent<Skybox>().material = sky3;
        }
        if (index == "4")
        {
            s1.SetActive(false);
            s2.SetActive(false);
            s3.SetActive(false);
            s4.SetActive(true);
            camera.GetComponent<Skybox>().material = sky4;
        }
    }
}
