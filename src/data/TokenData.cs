/*
 * Reads a token id and count from JSON, falling back to 0 for either.
 */
using System.Collections;
using util;

namespace data
{
	public class TokenData
	{
		public int id;
		public int count;

		public TokenData(IDictionary json)
		{
			id = Util.OptInt(json, "token_id", 0);
			count = Util.OptInt(json, "count", 0);
		}
	}
}
