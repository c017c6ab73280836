// Stand-in for Unity's WWW: a real HTTP GET that a coroutine can wait for; pictures come back blank (engine stand-in).
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = client.GetByteArrayAsync(url);
		}

		public override bool keepWaiting => !download.IsCompleted;

		public Texture2D texture => new Texture2D();
	}
}
