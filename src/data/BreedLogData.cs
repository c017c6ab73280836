/*
 * An empty class in the data namespace, with no fields or methods.
 */
namespace data
{
	public class BreedLogData
	{
	}
}
