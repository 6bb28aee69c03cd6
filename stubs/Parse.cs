// Stand-in for the Parse SDK, which NuGet does not serve: the screen imports it and uses none of it.
namespace Parse
{
}
