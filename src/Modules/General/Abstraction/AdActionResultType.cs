namespace Modules.General.Abstraction
{
    /// <summary>The result the native ad plugin reports for a request, a show or a close.</summary>
    public enum AdActionResultType
    {
        Success,
        Error
    }
}
