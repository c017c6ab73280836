// Stand-in for Unity's Behaviour: a component that can be enabled and disabled (engine stand-in).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on != value)
				{
					on = value;
					if (go != null && EngineLoop.hold == 0 && !go.asset)
					{
						Sync(go.activeInHierarchy);
					}
				}
			}
		}
	}
}
