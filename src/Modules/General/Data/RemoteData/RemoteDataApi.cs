namespace Modules.General.Data.RemoteData
{
    /// <summary>The remote config server's addresses, under its endpoint (from the settings).</summary>
    public class RemoteDataApi
    {
        public RemoteDataApi(string endpoint)
        {
            Endpoint = endpoint;
        }

        public string Endpoint { get; }

        public string GetDownloadUrl(string projectName)
        {
            return $"{Endpoint?.TrimEnd('/')}/{projectName}/";
        }
    }
}
