// Stand-in for NGUI's UITweener (base of the Tween* components: plays once from 0 to 1 or back over the player loop's frames).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;
	float mDir = 1f;
	float mWait;
	bool mStarted;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		// Always unscaled time in this stub, which has no ignoreTimeScale flag, unlike NGUI's
		// tweener, which follows that flag.
		float dt = Time.unscaledDeltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
			dt = 0f;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			return;
		}
		mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
		if (mDir > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = mDir > 0f ? 1f : 0f;
			OnUpdate(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			OnUpdate(mFactor);
		}
	}

	void OnDisable()
	{
		mStarted = false;
	}

	public void Play(bool forward = true)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDir > 0f ? 0f : 1f;
		OnUpdate(mFactor);
	}
}
