using System;

namespace Modules.General.Abstraction
{
    /// <summary>Marks a field whose A/B test data class the A/B service must fill even if the game does not list it.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredAbDataAttribute : Attribute
    {
    }
}
