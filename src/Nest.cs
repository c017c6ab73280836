using data;
using manager;
using UnityEngine;

/// <summary>
/// The room's nest: breeding dogs sit in it, and its basket holds one new puppy until it is
/// claimed.
/// </summary>
public class Nest : MonoBehaviour
{
	public static readonly int FREE_NEST = 0;
	public static readonly int FULL_NEST = 1;
	public static readonly int FULL_BASKET = 2;
	public static readonly int FULL_NEST_BASKET = 3;

	public BirdData firstDogData { get; set; }
	public BirdData secondDogData { get; set; }
	public BirdData basketParrot { get; set; }
	public bool resourcesForBasketParrot { get; set; }
	public int dogsInNest { get; set; }
	public NestBubble basketBubble;

	/// <summary>
	/// The breed-now bubble is offered only while the nest and its basket are both empty.
	/// </summary>
	public bool canShowBubble
	{
		get { return nestState == FREE_NEST; }
	}

	/// <summary>
	/// Whether the nest holds a breeding couple and whether the basket holds a puppy.
	/// </summary>
	public int nestState
	{
		get
		{
			bool fullNest = firstDogData != null && secondDogData != null;
			return basketParrot != null ? (fullNest ? FULL_NEST_BASKET : FULL_BASKET) : (fullNest ? FULL_NEST : FREE_NEST);
		}
	}

	/// <summary>
	/// A tap on the nest opens its panel: the breeding couple and the nursery.
	/// </summary>
	void OnClick()
	{
		GameScene.instance.nestPropetiesDialogScript.Show();
	}

	public void InNest()
	{
		dogsInNest++;
	}

	/// <summary>
	/// The puppy leaves the basket for the room.
	/// </summary>
	public void ClaimBusket()
	{
		basketParrot.isBusket = false;
		basketParrot = null;
		resourcesForBasketParrot = false;
	}

	/// <summary>
	/// The puppy leaves the basket for another of the player's rooms.
	/// </summary>
	public void ClaimBasketAndCahngeCage()
	{
		ClaimBusket();
	}

	/// <summary>
	/// The puppy grows up at once (paid for by the caller).
	/// </summary>
	public void SpeedUpBusket()
	{
		basketParrot.ageChangeTimeSeconds = 0;
	}

	/// <summary>
	/// The nest is ready for the next breeding at once (paid for by the caller).
	/// </summary>
	public void SpeedUpCoolDown()
	{
		foreach (var item in QuestsBreedManager.GetInstance().nestsDatas)
		{
			item.Value.remainingCoolDownTime = 0;
		}
	}

	/// <summary>
	/// Gives the prize carousel's prize: count puppies of the shop dog dogId come into the room
	/// and wait in the nursery's basket, and the prize saved when the carousel was built is
	/// cleared.
	/// </summary>
	public void ClaimNest(int dogId, int count)
	{
		for (int i = 0; i < count; i++)
		{
			RewardManager.GetInstance().AddCreature(dogId.ToString(), BirdFromShopDownloadSuccess);
		}
		PreferenceManager.getInstance().ClearCarouselRewardDogID();
		PreferenceManager.getInstance().ClearCarouselRewardCount();
	}

	/// <summary>
	/// Whether the basket has room for another puppy.
	/// </summary>
	public bool CheckBucketFullness()
	{
		if (basketParrot != null)
		{
			util.Util.ShowToastMassage(StringsConstants.nest_blocked, Color.white, util.UtilConstants.TOAST_TIME);
			return false;
		}
		return true;
	}

	/// <summary>
	/// A puppy bought in the shop is in the room: it waits in the basket.
	/// </summary>
	public void BirdFromShopDownloadSuccess(GameObject dog)
	{
		basketParrot = dog.GetComponent<DogAI>().dogData;
		basketParrot.isBusket = true;
		resourcesForBasketParrot = true;
		dog.transform.position = transform.position;
		DialogManager.GetInstance().HideLoadingScreen();
	}
}
