using System.Collections;
using util;

namespace data
{
	/// <summary>
	/// A stack of one dog card: the id and how many the user has (or a reward adds).
	/// </summary>
	public class CardData : ObjectData
	{
		public int id;
		public int count;
		public string cardName;
		public bool rewardsClaimd;

		public CardData()
		{
		}

		public CardData(IDictionary json)
		{
			id = Util.OptInt(json, "card_id", 0);
			count = Util.OptInt(json, "count", 0);
			cardName = Util.OptString(json, "card_name", string.Empty);
			rewardsClaimd = Util.OptInt(json, "rewards_claimed", 0) == 1;
		}

		public CardData Clone()
		{
			return new CardData { id = id, count = count, cardName = cardName };
		}
	}
}
