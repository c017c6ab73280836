// Stand-in for Unity's ScriptableObject asset (engine stand-in).
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
