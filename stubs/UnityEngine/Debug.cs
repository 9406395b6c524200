// Stand-in for the Unity engine's Debug class, used only to build and run outside Unity.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Writes the message as one line to standard error.
        /// </summary>
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
