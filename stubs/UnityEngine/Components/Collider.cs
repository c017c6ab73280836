// Stand-in for Unity's Collider (engine stand-in; the engine's raycasts test the pointer's target).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
}
