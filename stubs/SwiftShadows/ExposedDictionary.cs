// Stand-in for Swift Shadows' ExposedDictionary: a plain dictionary with the members its cache calls.
using System.Collections.Generic;

namespace IxdaRen.SwiftShadows.Internal
{
	public class ExposedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		public ExposedDictionary(IEqualityComparer<TKey> comparer) : base(comparer)
		{
		}
	}
}
