// Stand-in for Unity's Shader asset (engine stand-in).
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}
}
