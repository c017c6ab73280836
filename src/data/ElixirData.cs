using System;
using System.Collections;
using UnityEngine;
using util;

namespace data
{
	public class ElixirData
	{
		public int id;
		public int groupId;
		/// <summary>
		/// How many the user has (the user's elixir list); a negative count means locked.
		/// </summary>
		public int count;
		/// <summary>
		/// The config's name and colour ("RRGGBB") of the elixir.
		/// </summary>
		public string name;
		public Color color = Color.white;

		public ElixirData(IDictionary json)
		{
			id = Util.OptInt(json, "elixir_id", 0);
			groupId = Util.OptInt(json, "group_id", 0);
			count = Util.OptInt(json, "count", 0);
			name = Util.OptString(json, "name", string.Empty);
			string hex = Util.OptString(json, "color", null);
			if (!string.IsNullOrEmpty(hex))
			{
				int rgb = Convert.ToInt32(hex.TrimStart('#'), 16);
				color = new Color(((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f, 1f);
			}
		}
	}
}
