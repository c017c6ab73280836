namespace manager
{
	/// <summary>
	/// The kinds of shop goods the player can unlock early for feathers.
	/// </summary>
	public class UnlockedGoodsManager
	{
		public static readonly string TYPE_THEME = "theme";
		public static readonly string TYPE_ITEM = "item";
		public static readonly string TYPE_FISH = "fish";
	}
}
