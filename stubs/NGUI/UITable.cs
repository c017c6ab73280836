// Stand-in for NGUI's UITable (lays out its active children side by side by their widgets' widths).
using System;
using UnityEngine;

public class UITable : MonoBehaviour
{
	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		float x = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf)
			{
				t.localPosition = new Vector3(x, 0f, t.localPosition.z);
				float w = 0f;
				foreach (UIWidget widget in t.GetComponentsInChildren<UIWidget>())
				{
					w = Math.Max(w, widget.width);
				}
				x += w;
			}
		}
	}
}
