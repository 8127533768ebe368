using System;

namespace QuareTix.V2
{
    public class UpdateCallEntry
    {
    }

    /// <summary>
    /// Raises CallModel once per update tick of the menu.
    /// </summary>
    public static class UpdateManager
    {
        private static readonly UpdateCallEntry Entry = new UpdateCallEntry();

        public static event Action<UpdateCallEntry> CallModel;

        public static void Update() => CallModel?.Invoke(Entry);
    }
}
