// Stand-in for NGUI's UIToggle (a checkbox: each click flips its value and runs onChange). Toggles of
// one group (a non-zero group) are radio buttons: one turned on turns the others off, and one that is on
// is not turned off unless optionCanBeNone.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public bool optionCanBeNone;
	public int group;
	static readonly List<UIToggle> list = new List<UIToggle>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mOn;
	bool mStarted;

	public bool value
	{
		get => mStarted ? mOn : startsActive;
		set
		{
			if (!mStarted || group == 0 || value || optionCanBeNone)
			{
				Set(value);
			}
		}
	}

	void OnEnable() => list.Add(this);

	void OnDisable() => list.Remove(this);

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
		if (!mStarted)
		{
			startsActive = state;
		}
		else if (mOn != state)
		{
			if (group != 0 && state)
			{
				foreach (UIToggle toggle in list.ToArray())
				{
					if (toggle != this && toggle.group == group)
					{
						toggle.Set(false);
					}
				}
			}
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
