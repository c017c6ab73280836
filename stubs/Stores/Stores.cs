// Stand-in for a store/receipt plug-in: src only imports Stores and Stores.Receipts and calls none of it, so these namespaces hold just placeholders.
namespace Stores
{
	internal static class Store
	{
	}
}

namespace Stores.Receipts
{
	internal static class Receipt
	{
	}
}
