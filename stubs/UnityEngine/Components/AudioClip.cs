// Stand-in for Unity's AudioClip asset (engine stand-in).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
