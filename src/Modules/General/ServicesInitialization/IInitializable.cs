using System;

namespace Modules.General.ServicesInitialization
{
    /// <summary>A service the host starts: PreInitialize, SetUserConsent, Initialize, then OnServiceInitialized.</summary>
    public interface IInitializable
    {
        event Action<IInitializable, InitializationStatus> OnServiceInitialized;

        void PreInitialize();

        void SetUserConsent(bool isConsentAvailable);

        void Initialize();
    }
}
