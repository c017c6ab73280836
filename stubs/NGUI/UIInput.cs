// Stand-in for NGUI's UIInput (a text field; the host types by setting value, which runs onChange).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public string defaultText;
	public bool isSelected;
	string mValue = "";

	public string value
	{
		get => mValue;
		set
		{
			value ??= "";
			if (mValue != value)
			{
				mValue = value;
				EventDelegate.Execute(onChange);
			}
		}
	}
}
