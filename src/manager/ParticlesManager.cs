/*
 * Loads a particle prefab from Resources by name, scales and places it by world or local position,
 * and sets its layer when it is for the UI. The BaseParticleSystem it returns, added when the
 * prefab has none, is the handle RemoveParticles later destroys together with its object.
 */
using UnityEngine;

namespace manager
{
	/// <summary>
	/// Places particle effects (loaded from Resources/Particles by name) in the world or on the UI.
	/// </summary>
	public class ParticlesManager
	{
		public static readonly string FOOD_PARTICLES_2D = "FoodParticles2D";
		public static readonly string COIN_PARTICLES_2D = "CoinParticles2D";

		private static ParticlesManager instance;

		public static ParticlesManager GetInstance()
		{
			if (instance == null)
			{
				instance = new ParticlesManager();
			}
			return instance;
		}

		public BaseParticleSystem Create(string particleName, Vector3 position, bool worldSpace = true, bool onUi = false, int layer = 0, float scale = 1f)
		{
			GameObject effect = (GameObject)Object.Instantiate(Resources.Load("Particles/" + particleName));
			effect.name = particleName;
			// This multiplies the prefab's own scale, so scale 2 on a prefab scaled 0.5 gives 1.
			effect.transform.localScale *= scale;
			if (onUi)
			{
				effect.layer = layer;
			}
			if (worldSpace)
			{
				effect.transform.position = position;
			}
			else
			{
				// The new object has no parent, so its local position is its world position.
				effect.transform.localPosition = position;
			}
			BaseParticleSystem particles = effect.GetComponent<BaseParticleSystem>();
			return particles != null ? particles : effect.AddComponent<BaseParticleSystem>();
		}

		public void RemoveParticles(BaseParticleSystem particles, bool immediately = false)
		{
			if (particles == null)
			{
				return;
			}
			if (immediately)
			{
				Object.DestroyImmediate(particles.gameObject);
			}
			else
			{
				Object.Destroy(particles.gameObject);
			}
		}
	}
}
