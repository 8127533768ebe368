/*
 * Serializable banner options: whether to use the safe area, and a custom banner size.
 */
using System;
using UnityEngine;
namespace Modules.MoPub
{
    [Serializable]
    public class MoPubBannerSettings
    {
        public bool isNeedUseSafeArea;
        public Vector2 customBannerSize;
    }
}
