namespace QuareTix.V2
{
    /// <summary>
    /// Base for camera tool widgets; subclasses choose whether their state is saved.
    /// </summary>
    public abstract class CameraUtilitiesModel : WidgetModel
    {
        public override bool ShouldBeSerialized { get; set; }
    }
}
