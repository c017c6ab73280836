/*
 * Parses one roulette wheel entry with its id, point, type and a localized name that falls back to
 * tier_name. Three tables map a rarity id to a probability and count, one each for low, middle and
 * high levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using util;
using manager;

namespace data
{
	public class RouletteData
	{
		public struct RouletteProbs
		{
			public int probability;

			public int count;

			/// <summary>
			/// A null dictionary gives probability 0 and count 0. A dictionary without count gives
			/// count 1, so a missing entry and a missing count differ.
			/// </summary>
			public RouletteProbs (IDictionary dict)
			{
				if (dict != null) {
					this.probability = Util.OptInt (dict, "probability", 0);
					this.count = Util.OptInt (dict, "count", 1);
				} else {
					this.probability = 0;
					this.count = 0;
				}
			}
		}

		public int id;

		public int point;

		public string type;

		public string name;

		public int parent_percent;

		public Dictionary<int,RouletteProbs> rarity_percent_low_levels = new Dictionary<int, RouletteProbs> ();

		public Dictionary<int,RouletteProbs> rarity_percent_middle_levels = new Dictionary<int, RouletteProbs> ();

		public Dictionary<int,RouletteProbs> rarity_percent_high_levels = new Dictionary<int, RouletteProbs> ();

		public RouletteData (IDictionary json)
		{
			id = Util.OptInt (json, "id", 0);
			point = Util.OptInt (json, "point", 0);
			type = Util.OptString (json, "roulette_type", null);

			name = LocalizationManager.instance.GetWheelNameById (id);

			if (name == string.Empty) {
				name = Util.OptString (json, "tier_name", null);
			}
			parent_percent = Util.OptInt (json, "parent_percent", 0);

			// Each of the three lists is skipped when null. Entries are keyed by rarity_id, so two
			// entries with the same id make Add throw, as do two without one, since both get key
			// 0.
			var low_levels = (List<object>)json ["rarity_percent_low_levels"];
			if (low_levels != null) {
				for (int i = 0; i < low_levels.Count; i++) {				
					var val = (IDictionary)low_levels [i];
					rarity_percent_low_levels.Add (Util.OptInt (val, "rarity_id", 0), new RouletteData.RouletteProbs (val));
				}
			}

			var middle_levels = (List<object>)json ["rarity_percent_middle_levels"];
			if (middle_levels != null) {
				for (int i = 0; i < middle_levels.Count; i++) {
					var val = (IDictionary)middle_levels [i];										
					rarity_percent_middle_levels.Add (Util.OptInt (val, "rarity_id", 0), new RouletteData.RouletteProbs (val));					
				}
			}	

			var high_levels = (List<object>)json ["rarity_percent_high_levels"];
			if (high_levels != null) {
				for (int i = 0; i < high_levels.Count; i++) {				
					var val = (IDictionary)high_levels [i];					
					rarity_percent_high_levels.Add (Util.OptInt (val, "rarity_id", 0), new RouletteData.RouletteProbs (val));					
				}
			}

		}

	}
}
