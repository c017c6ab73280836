// Stand-in for Firebase Analytics' event Parameter: a name and its value.
using System.Globalization;

namespace Firebase.Analytics
{
	public class Parameter
	{
		readonly string text;

		public Parameter(string name, string value)
		{
			text = name + "=" + value;
		}

		public Parameter(string name, long value) : this(name, value.ToString())
		{
		}

		public Parameter(string name, double value) : this(name, value.ToString(CultureInfo.InvariantCulture))
		{
		}

		public override string ToString()
		{
			return text;
		}
	}
}
