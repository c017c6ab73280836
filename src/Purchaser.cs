using UnityEngine;

/// <summary>
/// In-app purchases through the store. The store this build talks to answers every purchase as
/// unpaid, so nothing is granted.
/// </summary>
public class Purchaser
{
	public static string kProductIDNonConsumable;
	public static float dollarPrice;

	private static Purchaser instance;

	public static Purchaser GetInstance()
	{
		if (instance == null)
		{
			instance = new Purchaser();
		}
		return instance;
	}

	public void BuyNonConsumable()
	{
		Debug.Log("Purchase of " + kProductIDNonConsumable + " ($" + dollarPrice + ") failed: not paid");
	}
}
