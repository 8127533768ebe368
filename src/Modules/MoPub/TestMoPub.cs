#if MODULE_MAKER
using Modules.General.Abstraction;
using UnityEngine;

namespace Modules.MoPub
{
    public class TestMoPub : MonoBehaviour
    {
        private void Awake()
        {
            var settings = new MoPubSettings
            {
                IsTestModeActive = true
            };
            
            settings.BannerSettings = new MoPubBannerSettings
            {
                isNeedUseSafeArea = true,
                customBannerSize = new Vector2(600, 100)
            };

            var moPubManager = new MoPubManager();
            moPubManager.Initialize(settings, false);

            moPubManager.ConsentStatusChanged += (isConsentAvailable, result, errorDescription) =>
            {
                MoPubManager.Instance.LocationConsentStatus();
            };
            
            moPubManager.RewardedVideoComplete += (adType, adId) =>
            {
                Debug.Log("Reward was received after watching video");
            };
            
            moPubManager.InterstitialFailedShowing += (adType, delay, result, errorDescription, adId) =>
            {
                Debug.LogWarning($"##Test## Interstitial failed showing({adType}) with actionResult:{result}, desc:{errorDescription}"); 
            };
        }

        private void OnGUI()
        {
            int width = Screen.width / 4;
            int height = Screen.height / 15;
            int margin = height / 3;

            GUI.Label(new Rect(30, 800, width, 30), $"Status: {MoPubManager.Instance.LocationConsentStatus()}");

            bool clicked = GUI.Button(new Rect(30, 900, width, height), "Reload");

            clicked = GUI.Button(new Rect( 30 + margin + width, 900, width, height), "Personalized");
        }
    }
}
#endif
