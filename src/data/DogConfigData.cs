using System.Collections;

namespace data
{
	/// <summary>
	/// The dogs' action trees by behavior name, each with a "body" and a "head" layer.
	/// </summary>
	public class DogConfigData
	{
		public IDictionary behaviours;

		public DogConfigData(IDictionary json)
		{
			behaviours = json ?? new Hashtable();
		}
	}
}
