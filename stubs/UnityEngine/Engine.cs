// Stand-in for the Unity engine (UnityEngine): frame time, maths, the console log and the
// inspector attributes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The length of the current frame, set by GameObject.PlayFrame.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

// SdkManager imports the UI module without using it.
namespace UnityEngine.UI
{
}
