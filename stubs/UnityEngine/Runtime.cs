// Stand-in for the Unity engine (not Unity's code): time, log, application and device settings, script attributes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float unscaledDeltaTime { get; internal set; }

        /// <summary>
        /// deltaTime is not capped here; Unity limits it to Time.maximumDeltaTime.
        /// </summary>
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Input
    {
        public static bool backButtonLeavesApp;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects => true;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
