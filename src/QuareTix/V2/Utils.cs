/*
 * Holds the check for running inside the Unity Editor.
 */
using UnityEngine;

namespace QuareTix.V2
{
    public static class Utils
    {
        public static bool isEditor => Application.isEditor;
    }
}
