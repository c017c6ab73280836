// Stand-in for Unity's Animator (engine stand-in): no clips are sampled; scripts get OnAnimatorMove each frame to apply their own root motion.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed = 1f;

		// With no clips to sample, states, parameters, layer weights and look-at have nothing to drive.
		public void Play(string stateName)
		{
		}

		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer)
		{
		}

		public void SetFloat(string name, float value)
		{
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
		}

		public void SetLookAtWeight(float weight)
		{
		}

		public void SetLookAtPosition(Vector3 position)
		{
		}

		public Transform GetBoneTransform(HumanBodyBones bone)
		{
			// There is no rig: the animated object's own transform stands for every bone.
			return transform;
		}

		void LateUpdate()
		{
			// As in Unity, a playing controller hands the frame's root motion to the object's scripts.
			if (runtimeAnimatorController != null)
			{
				gameObject.SendMessage("OnAnimatorMove", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
