using System.Collections.Generic;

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
	}
}
