namespace Modules.General.Abstraction
{
    /// <summary>The A/B test service: the chosen group of the test and the test data filled from it.</summary>
    public interface IAbTestService
    {
        bool IsReady { get; }

        string CurrentGroupName { get; }

        bool ShouldUseTestUrl { get; set; }

        T GetTestData<T>() where T : IAbTestData;

        void ResetAbTestData();

        AbTestContext GetContext();

        void SetTestGroup(int index);
    }
}
