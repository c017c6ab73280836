// Stand-in for the DevToDev SDK's DTDPlatform (editor credentials' platform).
namespace DTDEditor
{
	public enum DTDPlatform
	{
		Android
	}
}
