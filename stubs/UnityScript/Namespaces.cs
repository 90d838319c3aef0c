// Stand-in for the UnityScript/Boo runtime namespaces Boo.Lang and UnityScript: the scripts only import them (`using Boo.Lang;`, `using UnityScript;`), so each holds an internal marker that adds no public name.
namespace Boo.Lang
{
	internal static class BooLangNamespace { }
}

namespace UnityScript
{
	internal static class UnityScriptNamespace { }
}
