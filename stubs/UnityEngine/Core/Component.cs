// Stand-in for Unity's Component: a part of a GameObject, with its life-cycle state (engine stand-in).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, live, started;

		public GameObject gameObject => go;

		public Transform transform => go.transform;

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T>() => go.GetComponent<T>();

		public T[] GetComponents<T>() => go.GetComponents<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);

		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);

		internal void Sync(bool active)
		{
			if (destroyed)
			{
				return;
			}
			if (active && !awoken)
			{
				awoken = true;
				Messages.Call(this, "Awake");
				active = go.activeInHierarchy;
			}
			bool on = active && !destroyed && (this is not Behaviour b || b.enabled);
			if (on != live)
			{
				live = on;
				Messages.Call(this, on ? "OnEnable" : "OnDisable");
				if (!on && !go.activeInHierarchy)
				{
					EngineLoop.StopCoroutines(this);
				}
			}
		}
	}
}
