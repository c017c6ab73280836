// Stand-in for Unity's GameObject: name, tag, layer, active state, components, Find with "/" paths (engine stand-in).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, keep, placeholder, clone;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			Attach(new Transform());
			if (!asset)
			{
				EngineLoop.objects.Add(this);
			}
		}

		public Transform transform => (Transform)comps[0];

		public GameObject gameObject => this;

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>
		/// Any int is stored as the layer here, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf => self;

		public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self != value)
			{
				self = value;
				Refresh();
			}
		}

		internal void Refresh()
		{
			if (asset || destroyed || EngineLoop.hold > 0)
			{
				return;
			}
			bool active = activeInHierarchy;
			foreach (Component c in comps.ToArray())
			{
				c.Sync(active);
			}
			foreach (Transform t in transform.children.ToArray())
			{
				t.gameObject.Refresh();
			}
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (Own(r.type) == null)
				{
					Component required = AddComponent(r.type);
					if (EngineLoop.hold > 0 && !placeholder)
					{
						Filling.Fill(required);
					}
				}
			}
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (placeholder)
			{
				Filling.Fill(c);
				// As NGUI's prefabs do, a blank button, toggle or input carries a collider for the finger.
				if ((c is UIButton || c is UIToggle || c is UIInput) && Own(typeof(Collider)) == null)
				{
					AddComponent(typeof(BoxCollider));
				}
			}
			Refresh();
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		internal Component Own(Type type) => comps.Find(type.IsInstanceOfType);

		/// <summary>
		/// A missing part on a placeholder is added on demand, unlike Unity's GetComponent, which
		/// never adds a component and gives null.
		/// </summary>
		internal Component GetComponent(Type type)
		{
			Component c = Own(type);
			// A blank scene object answers with a blank engine or NGUI part, a prefab (loaded or instantiated) with any part.
			return c != null || !placeholder ? c : !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && (asset || clone || type.Assembly == typeof(GameObject).Assembly) ? AddComponent(type) : null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : placeholder ? GetComponent<T>() : default;
		}

		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public Component GetComponent(string type) => comps.Find(c => c.GetType().Name == type);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> found, bool includeInactive)
		{
			if (includeInactive || g.activeInHierarchy)
			{
				foreach (Component c in g.comps)
				{
					if (c is T t)
					{
						found.Add(t);
					}
				}
				foreach (Transform child in g.transform.children)
				{
					Collect(child.gameObject, found, includeInactive);
				}
			}
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			if (activeInHierarchy)
			{
				foreach (Component c in comps.ToArray())
				{
					any |= !c.destroyed && Messages.Call(c, methodName, value);
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public static GameObject Find(string name) => Find(name, false);

		internal static GameObject Find(string name, bool includeInactive)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject g in EngineLoop.objects)
			{
				if (g.name == path[^1] && (includeInactive || g.activeInHierarchy))
				{
					Transform t = g.transform;
					int i = path.Length - 1;
					for (; i > 0 && t.parent != null && t.parent.name == path[i - 1]; i--)
					{
						t = t.parent;
					}
					if (i == 0 && (name[0] != '/' || t.parent == null))
					{
						return g;
					}
				}
			}
			return null;
		}
	}
}
