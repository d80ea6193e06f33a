// Stand-in for the Android app that embeds Unity (not Unity's code): its activity logs and records each call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        public readonly List<(string method, object[] args)> calls = new List<(string method, object[] args)>();

        // The scripts ask only for the app's currentActivity.
        public T GetStatic<T>(string fieldName) => (T)(object)currentActivity;

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android app: " + methodName + "(" + string.Join(", ", args) + ")");
            calls.Add((methodName, args));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
