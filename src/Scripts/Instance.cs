using System;
using UnityEngine;


public class Instance : MonoBehaviour
{
    private string SceneName;
    private int index;

    /// <summary>
    /// Runs once after the first scene loads, without this component needing to be in any scene.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        Debug.Log("test111111111111");
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("unityCallback");
        }catch(Exception e)
        {
            // Outside Android, or when the activity lacks the method, the call throws and is only
            // logged.
            Debug.Log(e);
        }
        


    }

    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
    }
}
