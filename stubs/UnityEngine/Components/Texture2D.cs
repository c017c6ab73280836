// Stand-in for Unity's Texture2D asset (engine stand-in).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
