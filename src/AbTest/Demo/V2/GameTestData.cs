/*
 * Game ad-test settings that the manifest's data is populated into; a value missing from the
 * manifest keeps its default, -1 for the numbers and false for the flags.
 */
using Modules.General.Abstraction;
using Newtonsoft.Json;

namespace AbTest.Demo.V2
{
  /// <summary>
  /// A game-specific ab-test data class.
  /// Data for predefined ab-tests store in this class.
  /// </summary>
  public class GameTestData : IAbTestData
  {
    #region Properties

    public int MinLevelForInterstitialShowing { get; set; } = -1;

    public int MatchesBetweenInterstitials { get; set; } = -1;

    public int DelayBetweenInterstitials { get; set; } = -1;

    public int MinLevelForBannerShowing { get; set; } = -1;

    [JsonProperty] public bool AllowsInterstitialAfterResult { get; set; } = false;

    [JsonProperty] public bool AllowsInterstitialAfterBackground { get; set; } = false;

    [JsonProperty] public bool AllowsInactivityInterstitial { get; set; } = false;

    #endregion


    #region Overrides of Object

    /// <summary>
    /// Gives only the type name, not the property values.
    /// </summary>
    public override string ToString() => $"{typeof(GameTestData)}";

    #endregion
  }
}
