using System;
using Modules.General.Abstraction;

namespace Modules.Advertising
{
    /// <summary>An ad module that reports its ads' events: requested, respond, show, hide, click, expire, impression.</summary>
    public interface IEventAds
    {
        event Action<AdModule, string> OnAdRequested;

        event Action<AdModule, int, AdActionResultType, string, string> OnAdRespond;

        event Action<AdModule, AdActionResultType, int, string, string> OnAdShow;

        event Action<AdModule, AdActionResultType, string, string> OnAdHide;

        event Action<AdModule, string> OnAdClick;

        event Action<AdModule, int, string> OnAdExpire;

        event Action<AdModule, string, string, float> OnImpressionDataReceive;
    }
}
