// Stand-in for the UnityEngine.UI namespace: src/ imports it (using UnityEngine.UI) but calls nothing in it.
namespace UnityEngine.UI
{
	static class UINamespace
	{
	}
}
