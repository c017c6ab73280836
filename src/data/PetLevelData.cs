using System.Collections;
using util;

namespace data
{
	/// <summary>
	/// What a dog of one economy type earns at one level: coins per claim period and the most
	/// its wallet holds, both by rarity.
	/// </summary>
	public class PetLevelData
	{
		/// <summary>
		/// Seconds between two coin payments.
		/// </summary>
		public int claimPeriod;
		/// <summary>
		/// Minutes it takes to fill the wallet.
		/// </summary>
		public int earnTime;
		private IDictionary claimCoin;
		private IDictionary maxClaimCoin;

		public PetLevelData(IDictionary json)
		{
			claimPeriod = Util.OptInt(json, "claim_period", 1);
			earnTime = Util.OptInt(json, "earn_time", 0);
			claimCoin = json["claim_coin"] as IDictionary ?? new Hashtable();
			maxClaimCoin = json["max_claim_coin"] as IDictionary ?? new Hashtable();
		}

		public float GetClaimCoin(int rarityID, string level)
		{
			return Util.OptFloat(claimCoin, rarityID.ToString(), 0);
		}

		public float GetMaxClaimCoin(int rarityID, string level)
		{
			return Util.OptFloat(maxClaimCoin, rarityID.ToString(), 0);
		}
	}
}
