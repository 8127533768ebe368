using System;

namespace Modules.MoPub
{
    /// <summary>
    /// Marks an LLMoPubSettings field that holds an adapter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AdapterAttribute : Attribute { }
}
