// Stand-in for Unity's script attributes (engine stand-in; SerializeField marks the fields the engine fills, the others change nothing here).
using System;

namespace UnityEngine
{
	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	// AddComponent adds the required component first, as Unity does.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
		public int order;
	}
}
