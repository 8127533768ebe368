using System;

namespace Modules.General.InitializationQueue
{
    /// <summary>Marks a class that the initialization queue creates and initializes.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InitQueueServiceAttribute : Attribute
    {
    }
}
