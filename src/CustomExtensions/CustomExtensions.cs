// The A/B test files import this namespace of the maker's extension methods but use none of them.
namespace CustomExtensions
{
}
