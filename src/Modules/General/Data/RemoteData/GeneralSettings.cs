using System;
using Modules.General.Data.LocalData.Extensions;

namespace Modules.General.Data.RemoteData
{
    public static class GeneralSettings
    {
        private const string DeviceIdKey = "device_id";

        /// <summary>The key of the stored remote config model.</summary>
        public static string RemoteConfigsPath => "remote_configs";

        /// <summary>The request header that carries the stored version.</summary>
        public static string RemoteConfigsETagKey => "If-None-Match";

        /// <summary>This install's id, made on first use and kept in local data.</summary>
        public static string DeviceId
        {
            get
            {
                string deviceId = GeneralData.RemoteConfigsLocalData.GetValue<string>(DeviceIdKey);
                if (deviceId == null)
                {
                    deviceId = Guid.NewGuid().ToString("N");
                    GeneralData.RemoteConfigsLocalData.StorageValue(DeviceIdKey, deviceId);
                }

                return deviceId;
            }
        }
    }
}
