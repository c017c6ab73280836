using System;
using Firebase.Analytics;

namespace data
{
	/// <summary>
	/// One analytics event parameter: its name and value as the providers send them, a priority
	/// (lower goes first when the list is cut) and the same pair built as a Firebase parameter.
	/// </summary>
	public class AnalyticsParameterData
	{
		public static readonly int FIRST_PRIORITY = 1;
		public static readonly int SECOND_PRIORITY = 2;
		public static readonly int THIRD_PRIORITY = 3;

		public string parameterName;
		public object parameterValue;
		public int priority;
		public Parameter fireBaseParameter;

		public AnalyticsParameterData(string name, object value, int priority = 1)
		{
			parameterName = name;
			parameterValue = value;
			this.priority = priority;
			if (value is int || value is long || value is short || value is byte)
			{
				fireBaseParameter = new Parameter(name, Convert.ToInt64(value));
			}
			else if (value is float || value is double)
			{
				fireBaseParameter = new Parameter(name, Convert.ToDouble(value));
			}
			else
			{
				fireBaseParameter = new Parameter(name, value == null ? string.Empty : value.ToString());
			}
		}
	}
}
