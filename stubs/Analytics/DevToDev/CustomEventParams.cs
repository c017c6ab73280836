// Stand-in for the DevToDev SDK's CustomEventParams: the named values of one custom event.
using System.Collections.Generic;

namespace DevToDev
{
	public class CustomEventParams
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void AddParam(string key, object value)
		{
			values[key] = value;
		}
	}
}
