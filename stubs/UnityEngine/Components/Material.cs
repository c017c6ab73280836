// Stand-in for Unity's Material asset (engine stand-in; nothing is drawn).
namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public void SetTexture(string name, Texture value)
		{
			// Nothing is drawn, so the texture is not kept.
		}
	}
}
