// Stand-in for Unity's HumanBodyBones (engine stand-in).
namespace UnityEngine
{
	public enum HumanBodyBones
	{
		Head = 10,
		RightHand = 18
	}
}
