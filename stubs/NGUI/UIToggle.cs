// Stand-in for NGUI's UIToggle (a checkbox: each click flips its value and runs onChange).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mOn;
	bool mStarted;

	public bool value
	{
		get => mStarted ? mOn : startsActive;
		set
		{
			if (mStarted)
			{
				Set(value);
			}
			else
			{
				startsActive = value;
			}
		}
	}

	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			mOn = !startsActive;
			Set(startsActive);
		}
	}

	void Set(bool state)
	{
		if (mOn != state)
		{
			mOn = state;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick()
	{
		if (enabled && gameObject.activeInHierarchy)
		{
			value = !value;
		}
	}
}
