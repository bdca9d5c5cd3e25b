// Stand-in for the Parse backend SDK (not available here): the scripts only import the namespace.
namespace Parse
{
	/// <summary>Placeholder so that "using Parse;" compiles; nothing uses it.</summary>
	public static class ParseNamespace {}
}
