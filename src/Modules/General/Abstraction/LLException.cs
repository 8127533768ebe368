using System;

namespace Modules.General.Abstraction
{
    /// <summary>Runs code called from native plugins: an exception is logged and goes no further.</summary>
    public static class LLException
    {
        public static void Treat(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
        }
    }
}
