/*
 * Declares the TextureAtlas class, which holds no fields or methods.
 */
namespace texturePacker
{
	public class TextureAtlas
	{
	}
}
