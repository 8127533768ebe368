namespace Modules.General.Abstraction
{
    /// <summary>A class of A/B test values that the A/B service fills from the chosen group's data.</summary>
    public interface IAbTestData
    {
    }
}
