// Stand-in for NGUI's SpringPanel (eases a scroll panel toward a target position over frames).
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	Vector3 mTarget;
	float mStrength;

	public static void Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.mTarget = pos;
		sp.mStrength = strength;
		sp.enabled = true;
	}

	void Update()
	{
		float ms = Math.Min(Time.unscaledDeltaTime, 1f) * 1000f;
		Vector3 p = Vector3.Lerp(transform.localPosition, mTarget, 1f - Mathf.Pow(1f - 0.001f * mStrength, ms));
		if (Vector3.Distance(p, mTarget) < 0.1f)
		{
			p = mTarget;
			enabled = false;
		}
		UIPanel.Move(transform, p);
	}
}
