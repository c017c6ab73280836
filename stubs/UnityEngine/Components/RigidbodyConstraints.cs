// Stand-in for Unity's RigidbodyConstraints (engine stand-in).
namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		FreezeAll = 126
	}
}
