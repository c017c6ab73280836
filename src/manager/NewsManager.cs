using System.Collections.Generic;
using data;

namespace manager
{
	/// <summary>
	/// Keeps the news the news dialog lists, latest first.
	/// </summary>
	public class NewsManager
	{
		private static NewsManager instance;

		public IList<NewsData> allNews = new List<NewsData>();

		public static NewsManager GetInstance()
		{
			if (instance == null)
			{
				instance = new NewsManager();
			}
			return instance;
		}
	}
}
