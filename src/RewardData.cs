/*
 * Holds one reward parsed from JSON in one of three forms: an id with a count, named integer lists
 * with a rewards count, or a bare number. The source dictionary is kept in asJson. The CardData
 * constructor writes its id and count back into a JSON dictionary, so asJson has the same layout
 * either way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using data;
using manager;
using MiniJSON;
using util;

public class RewardData
{
	/// <summary>
	/// Starts at id 0, count 0, no lists and rewardsCount 1 until a constructor fills it.
	/// </summary>
	public RewardValue valueObject = new RewardValue ();

	public RewardData (IDictionary rewardData)
	{
		asJson = rewardData;
		this.type = Util.OptString (rewardData, "type", null);
		// Any exception here falls to the catch, which reads value as a number. For example, when
		// value is a number the cast fails, so {"value":5} gives count 5. Fields set before the
		// throw keep their values.
		try {
			if (((IDictionary)rewardData ["value"]).Contains ("id")) {

				valueObject.id = int.Parse (((IDictionary)rewardData ["value"]) ["id"].ToString ());
				valueObject.count = int.Parse (((IDictionary)rewardData ["value"]) ["count"].ToString ());

			} else {
			
				List<object> list = null;

				if (((IDictionary)rewardData ["value"]).Contains ("food")) {
					list = (List<object>)((IDictionary)rewardData ["value"]) ["food"];
					// Elements go through ConverObjectToInt, so ["1",2] becomes [1,2], while an
					// element that is not integer text throws into the catch.
					this.valueObject.secondaryRewards.Add ("food", list.ConvertAll<int> (new Converter<object, int> (ConverObjectToInt)));
				}

				if (((IDictionary)rewardData ["value"]).Contains ("coin")) {
					list = (List<object>)((IDictionary)rewardData ["value"]) ["coin"];
					this.valueObject.secondaryRewards.Add ("coin", list.ConvertAll<int> (new Converter<object, int> (ConverObjectToInt)));
				}

				if (((IDictionary)rewardData ["value"]).Contains ("diamond")) {
					list = (List<object>)((IDictionary)rewardData ["value"]) ["diamond"];
					this.valueObject.secondaryRewards.Add ("diamond", list.ConvertAll<int> (new Converter<object, int> (ConverObjectToInt)));
				}

				if (((IDictionary)rewardData ["value"]).Contains ("bone")) {
					list = (List<object>)((IDictionary)rewardData ["value"]) ["bone"];
					this.valueObject.secondaryRewards.Add ("bone", list.ConvertAll<int> (new Converter<object, int> (ConverObjectToInt)));
				}


				valueObject.rewardsCount = int.Parse (rewardData ["rewards_count"].ToString ());
			
			}
		} catch (System.Exception) {

			valueObject.count = (int)Util.OptFloat (rewardData, "value", 0);
		}
	}

	public RewardData ()
	{

	}

	public RewardData (CardData data)
	{
		this.type = RewardManager.TYPE_CARD;
		this.valueObject.id = data.id;
		this.valueObject.count = data.count;
		this.containerData = data;

		// id and count are written inside quotes, so asJson stores them as strings rather than
		// numbers.
		string str = "{\"type\":\"" + this.type + "\"" + ",\"value\":" + "{" + "\"id\":" + "\"" + this.valueObject.id + "\"" + ",\"count\":" + "\"" + this.valueObject.count + "\"}}";
		asJson = (IDictionary)Json.Deserialize (str);
	}

	public ObjectData containerData { get; set; }

	public IDictionary asJson { get; set; }

	public string type;

	public static int ConverObjectToInt (object obj)
	{
		return int.Parse (obj.ToString ());
	}

	/// <summary>
	/// asJson and containerData are shared with the original, and only valueObject is copied,
	/// through its own Clone.
	/// </summary>
	public RewardData Clone ()
	{
		return new RewardData () {
			type = this.type,
			containerData = this.containerData,
			asJson = this.asJson,
			valueObject = this.valueObject.Clone ()
		};
	}

	public class RewardValue
	{

		public RewardValue ()
		{

		}

		public int id;

		public int count;

		public Dictionary<string,List<int>> secondaryRewards = new Dictionary<string, List<int>> ();

		public int rewardsCount = 1;

		/// <summary>
		/// secondaryRewards is the same dictionary in both copies, so a change to it shows in each.
		/// </summary>
		public RewardValue Clone ()
		{
			return new RewardValue () {
				id = this.id,
				count = this.count,
				secondaryRewards = this.secondaryRewards,
				rewardsCount = this.rewardsCount

			};
		}

	}
}
