namespace Modules.General.Abstraction
{
    /// <summary>Settings whose values the A/B test may replace; each is empty until it is given.</summary>
    public static class ABTestSettings
    {
        public static Setting TopOnAppId { get; } = new Setting();

        public static Setting TencentAppId { get; } = new Setting();

        public static Setting FyberAppId { get; } = new Setting();

        public sealed class Setting
        {
            public string Value { get; set; } = string.Empty;
        }
    }
}
