// Stand-in for Unity's AnimationCurve: keys made from (time, value) have flat tangents, so each span between two keys eases as a Hermite curve, held flat past the ends (engine stand-in).
namespace UnityEngine
{
	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0)
			{
				return 0f;
			}
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time < b.time)
				{
					float s = (time - a.time) / (b.time - a.time);
					return a.value + (b.value - a.value) * s * s * (3f - 2f * s);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
