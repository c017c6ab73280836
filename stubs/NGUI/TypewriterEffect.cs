// Stand-in for NGUI's TypewriterEffect (reveals its label's text character by character over frames).
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	string mFull;
	string mShown;
	int mOffset;
	float mDue;

	public void ResetToBeginning()
	{
		mFull = null;
	}

	void Update()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
		{
			return;
		}
		if (mFull == null || label.text != mShown)
		{
			// A new text set on the label starts over.
			mFull = label.text;
			mOffset = 0;
			mDue = 0f;
		}
		mDue += Time.unscaledDeltaTime * charsPerSecond;
		while (mDue >= 1f && mOffset < mFull.Length)
		{
			mDue -= 1f;
			int end = mFull[mOffset] == '[' ? mFull.IndexOf(']', mOffset) : -1;
			mOffset = end > 0 ? end + 1 : mOffset + 1;
		}
		mShown = mFull.Substring(0, mOffset);
		label.text = mShown;
	}
}
