// Stand-in for the Unity engine (not Unity's code): its frame loop over the one scene of the process.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static bool loaded;
        private static readonly RenderTexture source = new RenderTexture(), destination = new RenderTexture();

        // Set by Application.Quit(): ends Run.
        public static bool quit;

        public static void NewScene()
        {
            scene.Clear();
            loaded = quit = false;
            Time.timeScale = 1;
            AndroidJavaObject.currentActivity.calls.Clear();
        }

        // Awake on the scripts of active objects, OnEnable on the enabled ones, then the [RuntimeInitializeOnLoadMethod] methods.
        public static void Load()
        {
            var scripts = Scripts();
            scripts.ForEach(s => Call(s, "Awake"));
            scripts.Where(s => s.enabled).ToList().ForEach(s => Call(s, "OnEnable"));
            loaded = true;
            string engine = typeof(Engine).Assembly.GetName().Name;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == engine)))
            {
                foreach (var method in assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                {
                    if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                    {
                        Invoke(null, method, null);
                    }
                }
            }
        }

        // One frame: Start before a script's first Update, Update on the enabled scripts, then OnRenderImage.
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Scripts().Where(s => s.enabled && !s.started).ToList().ForEach(s =>
            {
                s.started = true;
                Call(s, "Start");
            });
            Scripts().ForEach(s => CallStarted(s, "Update"));
            // Every started script gets OnRenderImage here; Unity calls it only on scripts on a
            // camera's object.
            Scripts().ForEach(s => CallStarted(s, "OnRenderImage", source, destination));
        }

        // Frames in real time, paced by Application.targetFrameRate, until Application.Quit().
        public static void Run(Action beforeFrame)
        {
            var clock = Stopwatch.StartNew();
            while (!quit)
            {
                beforeFrame();
                float seconds = (float)clock.Elapsed.TotalSeconds;
                clock.Restart();
                Frame(seconds);
                Thread.Sleep(Math.Max(0, 1000 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30) - (int)clock.ElapsedMilliseconds));
            }
        }

        internal static object Call(Component target, string methodName, params object[] args)
        {
            var method = target.GetType().GetMethod(methodName, Methods);
            return method == null ? null : Invoke(target, method, args);
        }

        // As Unity does, an exception in a script is logged and the frame goes on.
        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        private static List<MonoBehaviour> Scripts() => scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        private static void CallStarted(MonoBehaviour script, string methodName, params object[] args)
        {
            if (script.enabled && script.started)
            {
                Call(script, methodName, args);
            }
        }
    }
}
