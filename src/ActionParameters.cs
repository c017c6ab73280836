using System.Collections.Generic;

/// <summary>
/// Values handed to an action when it starts, chained: new ActionParameters().Append(key, value).Append(...).
/// </summary>
public class ActionParameters
{
	private readonly Dictionary<ActionParametersKeys, object> parameters = new Dictionary<ActionParametersKeys, object>();

	/// <summary>
	/// Adds or replaces the value and returns this object.
	/// </summary>
	public ActionParameters Append(ActionParametersKeys key, object value)
	{
		parameters[key] = value;
		return this;
	}

	public Dictionary<ActionParametersKeys, object> GetParameters()
	{
		return parameters;
	}
}
