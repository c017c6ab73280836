// Stand-in for NGUI's NGUITools (adding, activating and destroying children).
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = AddChildOriginalScale(parent, prefab);
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static GameObject AddChildOriginalScale(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = prefab.transform.localScale;
		go.layer = parent.layer;
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static void Destroy(Object obj)
	{
		if (obj is Transform t)
		{
			obj = t.gameObject;
		}
		if (obj is GameObject go && go)
		{
			go.transform.parent = null;
		}
		// This always calls Object.Destroy, even outside play mode, where NGUI uses
		// DestroyImmediate.
		Object.Destroy(obj);
	}

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount > 0)
		{
			Destroy(t.GetChild(0));
		}
	}
}
