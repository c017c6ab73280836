// Stand-in for Unity's Collider2D (engine stand-in; the engine's raycasts test the pointer's target).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}
}
