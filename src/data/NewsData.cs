using System.Collections;
using System.Collections.Generic;
using util;

namespace data
{
	/// <summary>
	/// One news entry: its picture, and tutorialCards card pictures with one text each that the
	/// dynamic tutorial pages through.
	/// </summary>
	public class NewsData
	{
		public int id;
		public string title;
		public string descrpition;
		public string imgUrl;
		public int tutorialCards;
		public IList<string> texts = new List<string>();
		/// <summary>
		/// When the news was released, as stored for the "seen" check.
		/// </summary>
		public long dateReleased;

		public NewsData(IDictionary json)
		{
			id = Util.OptInt(json, "id");
			title = Util.OptString(json, "title", string.Empty);
			descrpition = Util.OptString(json, "description", string.Empty);
			imgUrl = Util.OptString(json, "img_url", string.Empty);
			tutorialCards = Util.OptInt(json, "tutorial_cards");
			dateReleased = Util.OptLong(json, "date_released");
			IList textsJson = json["texts"] as IList ?? new ArrayList();
			foreach (object text in textsJson)
			{
				texts.Add(text.ToString());
			}
		}
	}
}
