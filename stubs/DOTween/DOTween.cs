// Stand-in for the DOTween asset: src only imports DG.Tweening and calls none of it, so the namespace holds just this placeholder.
namespace DG.Tweening
{
	internal static class DOTween
	{
	}
}
