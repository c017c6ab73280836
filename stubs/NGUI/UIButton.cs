// Stand-in for NGUI's UIButton (runs onClick when the pointer's OnClick message reaches it).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite, pressedSprite, disabledSprite;
	public Color defaultColor, hover, pressed, disabledColor;
	string mNormal;
	bool mOff;

	public string normalSprite
	{
		get => mNormal;
		set
		{
			mNormal = value;
			ShowState();
		}
	}

	public bool isEnabled
	{
		// This reads an enabled flag kept in the stub, where NGUI's button checks whether its
		// collider is enabled.
		get => enabled && !mOff;
		set
		{
			mOff = !value;
			ShowState();
		}
	}

	void ShowState()
	{
		string sprite = isEnabled ? mNormal : disabledSprite;
		UISprite s = GetComponent<UISprite>();
		if (s != null && !string.IsNullOrEmpty(sprite))
		{
			s.spriteName = sprite;
		}
	}

	void OnClick()
	{
		if (isEnabled && gameObject.activeInHierarchy)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
