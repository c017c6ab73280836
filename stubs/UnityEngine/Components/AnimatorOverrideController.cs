// Stand-in for Unity's AnimatorOverrideController asset (engine stand-in).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public AnimationClip this[string name]
		{
			get => clips.TryGetValue(name, out AnimationClip c) ? c : null;
			set => clips[name] = value;
		}
	}
}
