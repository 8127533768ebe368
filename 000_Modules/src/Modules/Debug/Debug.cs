// The A/B services import this namespace of the maker's logger but log through UnityEngine.Debug.
namespace Modules.Debug
{
}
