using DevMenu;

namespace QuareTix.V2
{
    /// <summary>
    /// Base for camera tool widgets; subclasses choose whether their state is saved.
    /// </summary>
    public abstract class CameraUtilitiesModel : WidgetModel
    {
        public override bool ShouldBeSerialized { get; set; }

        public abstract StaticCameraPresetsStorage GetPresets(string cameraName);
    }

    /// <summary>
    /// Camera tools with the presets saved in the StaticCameraPresetsStorage asset.
    /// </summary>
    public class StaticCameraUtilitiesModel : CameraUtilitiesModel
    {
        public override StaticCameraPresetsStorage GetPresets(string cameraName) => StaticCameraPresetsStorage.Instance;
    }
}
