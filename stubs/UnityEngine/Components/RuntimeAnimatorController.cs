// Stand-in for Unity's RuntimeAnimatorController asset (engine stand-in).
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}
}
