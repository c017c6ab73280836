using System.Collections;
using util;

namespace data
{
	public class ElixirData
	{
		public int id;
		public int groupId;

		public ElixirData(IDictionary json)
		{
			id = Util.OptInt(json, "elixir_id", 0);
			groupId = Util.OptInt(json, "group_id", 0);
		}
	}
}
