// Stand-in for the UnityScript and Boo runtimes: the types and namespaces that src/ names from them.
namespace UnityScript.Lang
{
	public class Array { }
}

// src/ imports this namespace and uses nothing from it; a namespace shows in a library only through a type.
namespace Boo.Lang.Runtime.DynamicDispatching
{
	static class Marker { }
}
