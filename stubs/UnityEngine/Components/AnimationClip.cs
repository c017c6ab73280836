// Stand-in for Unity's AnimationClip asset (engine stand-in).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}
}
