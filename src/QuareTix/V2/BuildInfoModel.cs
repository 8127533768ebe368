/*
 * Widget model exposing the application version, build GUID and Unity engine version as read-only
 * strings, read live from Application.
 */
using UnityEngine;

namespace QuareTix.V2
{
    public class BuildInfoModel : WidgetModel
    {
        public override bool ShouldBeSerialized { get; set; }

        public string Version => Application.version;
        public string Build => Application.buildGUID;
        public string Branch => Application.unityVersion;
    }
}
