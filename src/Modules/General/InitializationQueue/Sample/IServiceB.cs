using Il2CppDummyDll;

namespace Modules.General.InitializationQueue.Sample;

[Token(Token = "0x2000002")]
public interface IServiceB
{
    /// <summary>
    /// The only operation this interface exposes to callers.
    /// </summary>
    [Token(Token = "0x6000001")]
    void Test();
}
