using System.Collections;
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

		/// <summary>
		/// Takes the news the server sent with the user info, as it sent them (latest first).
		/// </summary>
		public void InitNews(IList newsJson)
		{
			allNews.Clear();
			foreach (object news in newsJson ?? new ArrayList())
			{
				allNews.Add(new NewsData((IDictionary)news));
			}
		}
	}
}
