// Stand-in for NGUI's UIWrapContent (recycles a row of cells as its scroll panel moves, reporting each cell's data index).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public bool hideInactive;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;
	readonly List<Transform> mChildren = new List<Transform>();

	void Start()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeInHierarchy)
			{
				mChildren.Add(t);
			}
		}
		for (int i = 0; i < mChildren.Count; i++)
		{
			// This stub lays cells out only along x, unlike NGUI's wrap content, which follows its
			// scroll view's movement and can stack cells vertically.
			mChildren[i].localPosition = new Vector3(i * itemSize, 0f, 0f);
			UpdateItem(i);
		}
	}

	void LateUpdate()
	{
		UIPanel p = transform.parent == null ? null : transform.parent.GetComponent<UIPanel>();
		if (p == null)
		{
			return;
		}
		float center = p.clipOffset.x - transform.localPosition.x;
		float extents = itemSize * mChildren.Count * 0.5f;
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			if (t == null || t.parent != transform)
			{
				continue;
			}
			float d = t.localPosition.x - center;
			if (Math.Abs(d) > extents)
			{
				float x = t.localPosition.x - Math.Sign(d) * extents * 2f;
				int real = (int)Math.Round(x / itemSize);
				if (maxIndex == 0 || real >= 0 && real <= maxIndex)
				{
					t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
					UpdateItem(i);
				}
			}
		}
	}

	void UpdateItem(int i)
	{
		onInitializeItem?.Invoke(mChildren[i].gameObject, i, (int)Math.Round(mChildren[i].localPosition.x / itemSize));
	}
}
