using System;

namespace Modules.MoPub
{
    /// <summary>
    /// Marks an LLMoPubSettings field that holds a custom adapter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CustomAdapterAttribute : Attribute { }
}
