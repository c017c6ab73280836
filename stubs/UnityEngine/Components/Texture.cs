// Stand-in for Unity's Texture asset (engine stand-in).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
