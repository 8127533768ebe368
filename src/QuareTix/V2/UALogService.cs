using UnityEngine;

namespace QuareTix.V2
{
    /// <summary>
    /// The menu's log, written to the Unity console.
    /// </summary>
    public class UALogService
    {
        public static UALogService Instance { get; } = new UALogService();

        public void Log(string message) => Debug.Log(message);

        public void LogError(string message) => Debug.LogError(message);

        /// <summary>
        /// Tells which view got a model of the wrong type.
        /// </summary>
        public void LogWarning(object sender, string message, Object context) =>
            Debug.LogWarning($"[{sender.GetType().Name}] {message}", context);
    }
}
