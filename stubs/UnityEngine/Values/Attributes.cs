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

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
		public int order;
	}
}
