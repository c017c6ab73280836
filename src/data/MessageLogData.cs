/*
 * Declares a data class that has no members.
 */
namespace data
{
	public class MessageLogData
	{
	}
}
