// Stand-in for the UnityEngine.Events namespace: src/ imports it (using UnityEngine.Events) but calls nothing in it.
namespace UnityEngine.Events
{
	static class EventsNamespace
	{
	}
}
