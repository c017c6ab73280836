// Stand-ins for the DevToDev SDK's small value types: AccrualType, Gender, TutorialState.
namespace DevToDev
{
	public enum AccrualType
	{
		Earned,
		Purchased
	}

	public enum Gender
	{
		Unknown,
		Male,
		Female
	}

	public static class TutorialState
	{
		public const int Finish = -2;
	}
}
