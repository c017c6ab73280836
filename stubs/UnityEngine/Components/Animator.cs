// Stand-in for Unity's Animator (engine stand-in; no animation is sampled).
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		string state;

		public void Play(string stateName)
		{
			state = stateName;
		}

		public Transform GetBoneTransform(HumanBodyBones bone)
		{
			// The stand-in has no rig: the animated object's own transform stands for every bone.
			return transform;
		}
	}
}
