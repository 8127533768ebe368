/*
 * The outcome a service passes to its initialization and error callbacks.
 */
namespace Modules.General.ServicesInitialization
{
    public enum InitializationStatus
    {
        None,
        Success,
        Failed,
        Timeout
    }
}
