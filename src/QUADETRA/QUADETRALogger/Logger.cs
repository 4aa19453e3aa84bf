using UnityEngine;

namespace QUADETRA.QUADETRALogger
{
    /// <summary>
    /// Writes debug messages to the Unity console, prefixed by their type, for example "[Cockpit]
    /// Loading".
    /// </summary>
    public class Logger
    {
        public enum Type
        {
            Cockpit,
        }

        public static void d(Type type, string message)
        {
            Debug.Log("[" + type + "] " + message);
        }
    }
}
