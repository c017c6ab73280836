using System.Collections;
using util;

namespace data
{
	/// <summary>
	/// One boost of a club level: what it raises and by how much.
	/// </summary>
	public class ClubBoostData
	{
		public string type;
		public int value;

		public ClubBoostData(IDictionary json)
		{
			type = Util.OptString(json, "type", string.Empty);
			value = Util.OptInt(json, "value", 0);
		}
	}
}
