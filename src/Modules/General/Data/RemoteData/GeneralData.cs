using Http;
using Modules.General.Abstraction;
using Modules.General.Data.LocalData;

namespace Modules.General.Data.RemoteData
{
    /// <summary>What the remote data clients share: the local store, the server API, the HTTP factory and the testing mode.</summary>
    public static class GeneralData
    {
        public static IDataStateService RemoteConfigsLocalData { get; set; } = new JsonFileDataStateService();

        public static RemoteDataApi RemoteDataApi { get; set; } = new RemoteDataApi(null);

        public static HttpClientFactory HttpClientFactory { get; set; } = new HttpClientFactory();

        public static TestingMode TestingMode { get; set; }
    }
}
