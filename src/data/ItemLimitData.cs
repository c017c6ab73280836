using System.Collections;
using util;

namespace data
{
	/// <summary>
	/// How many of a shop item a user of a level band (minLevel..maxlevel) may have.
	/// </summary>
	public class ItemLimitData
	{
		public int minLevel;
		public int maxlevel;
		public int maxCount;

		public ItemLimitData(IDictionary json)
		{
			minLevel = Util.OptInt(json, "min_level", 0);
			maxlevel = Util.OptInt(json, "max_level", 0);
			maxCount = Util.OptInt(json, "max_count", 0);
		}
	}
}
