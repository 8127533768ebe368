/*
 * Defines the Test operation that ServiceB exposes beyond its initialization.
 */
namespace Modules.General.InitializationQueue.Sample;

public interface IServiceB
{
    void Test();
}
