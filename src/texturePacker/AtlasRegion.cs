/*
 * Declares the AtlasRegion class, which holds no fields or methods.
 */
namespace texturePacker
{
	public class AtlasRegion
	{
	}
}
