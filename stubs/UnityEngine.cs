// Stand-in for the Unity engine: only what OrderMod uses.
using System;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public static class Debug
    {
        /// <summary>
        /// This prints to the console, where Unity writes to its log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }
}
