// Stand-in for Unity's ParticleSystem (engine stand-in; no particles are emitted or drawn).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
