/*
 * Renders one special-offer card. InitBundleItem branches on offer id. The pick-your-dog offer
 * shows its name, description and a one-time badge, hides price, timer and rewards, and its button
 * opens the almanac. Other offers show both prices, a per-second countdown, a description built
 * from their rewards and a grid of reward items, and their button buys. The countdown is a
 * util.Timer registered with GameScene and unregistered when replaced or when the card is
 * destroyed. BuyOffer pays in in-game currency or through Purchaser, depending on
 * isDiamondCurrency.
 */
using System.Collections.Generic;
using data;
using manager;
using util;
using UnityEngine;

public class SpecialBundleItem : MonoBehaviour {
	private const string PICK_YOUR_DOG_OFFER_ID = "8";
	public UIButton buyBtn;
	public UILabel priceLabel;
	public UISprite line;
	public UILabel discountPriceLabel;
	public UILabel title;
	public UILabel desc;
	public UILabel timerValue;
	public UISprite bundleTimer;
	public UISprite specialIcon;
	public UILabel specialIconLabel;
	public GameObject rewardsContainer;
	public GameObject rewardItemPrefab;
	public GameObject rewardGridView;
	public util.Timer offerTimer;
	private OfferData curOfferData;
	private IList<OfferItem> rewardItemList = new List<OfferItem>();

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void OnDestroy () {
		if(offerTimer != null && GameScene.instance != null)
		{
			GameScene.instance.RemoveUpdateable(offerTimer);
		}
	}
	public void SetOffersTimer()
	{
		if(offerTimer != null)
		{
			// The old timer is unregistered first, so re-initialising the card does not leave two
			// timers decrementing the same EndDate.
			GameScene.instance.RemoveUpdateable(offerTimer);
		}
		offerTimer = new util.Timer(1f, true, true);
		offerTimer.completeTimerHandler += new util.TimerCompleteHandler(OnOffersTimerComplete);
		GameScene.instance.AddUpdateable(offerTimer);
	}

	public void OnOffersTimerComplete()
	{
		// EndDate is counted down by one per tick and shown as time. From 3661 the next label is
		// the string for 3660; at 0 the label reads last chance instead.
		if(curOfferData.EndDate > 0)
		{
			curOfferData.EndDate--;
			timerValue.text = Util.convertTimeInSecondsToString(curOfferData.EndDate);
		}
		else
		{
			timerValue.text = StringsConstants.last_chance;
		}
	}

	/// <summary>
	/// Builds one line per reward. Cards use the cards_of format with count and species name.
	/// Chests are grouped by the type of their first reward: only the first chest of each type
	/// writes a line, carrying the total for every chest of that type. Item and creature rewards
	/// write nothing. Other types write their count and label.
	/// </summary>
	private string CreateBundleDescription()
	{
		bool hasFood = false;
		bool hasExp = false;
		bool hasBone = false;
		bool hasCoin = false;
		string offerDescription = string.Empty;
		
		for (int i = 0; i < curOfferData.rewardsList.Count; i++) 
		{
			if(curOfferData.rewardsList[i].type.Equals(RewardManager.TYPE_CARD))
			{
				ShopBirdData shopData = ShopDataManager.GetInstance().GetDogByCardId(curOfferData.rewardsList[i].valueObject.id);
				offerDescription += string.Format(StringsConstants.cards_of, curOfferData.rewardsList[i].valueObject.count, shopData.specieName);
			}
			else if(curOfferData.rewardsList[i].type.Equals(RewardManager.TYPE_CHEST))
			{
				ChestData chestData = ChestManager.GetInstance().GetChestDataById(curOfferData.rewardsList[i].valueObject.id);
				if(chestData != null)
				{
					// A chest's type is taken from rewardList[0] alone, and a chest with no
					// rewards would fail here.
					if(chestData.rewardList[0].type.Equals(RewardManager.TYPE_FOOD) && !hasFood)
					{
						hasFood = true;
						offerDescription += GetChestRewardCountByType(RewardManager.TYPE_FOOD) + " " + GetSubDesc(RewardManager.TYPE_FOOD);
					}
					else if(chestData.rewardList[0].type.Equals(RewardManager.TYPE_EXP) && !hasExp)
					{
						hasExp = true;
						offerDescription += GetChestRewardCountByType(RewardManager.TYPE_EXP) + " " + GetSubDesc(RewardManager.TYPE_EXP);
					}
					else if(chestData.rewardList[0].type.Equals(RewardManager.TYPE_BONE) && !hasBone)
					{
						hasBone = true;
						offerDescription += GetChestRewardCountByType(RewardManager.TYPE_BONE) + " " + GetSubDesc(RewardManager.TYPE_BONE);
					}
					else if(chestData.rewardList[0].type.Equals(RewardManager.TYPE_COIN) && !hasCoin)
					{
						hasCoin = true;
						offerDescription += GetChestRewardCountByType(RewardManager.TYPE_COIN) + " " + GetSubDesc(RewardManager.TYPE_COIN);
					}
				}
			}
			else if(curOfferData.rewardsList[i].type.Equals(RewardManager.TYPE_ITEM))
			{

			}
			else if(curOfferData.rewardsList[i].type.Equals(RewardManager.TYPE_CREATURE))
			{

			}
			else
			{
				// No space is put between count and label here, unlike the chest lines.
				offerDescription += curOfferData.rewardsList[i].valueObject.count + GetSubDesc(curOfferData.rewardsList[i].type);
			}
			// The check looks at the whole text, not this reward's part, so a reward that wrote
			// nothing after earlier text still adds an empty line.
			if(!offerDescription.Equals(string.Empty))
			{
				offerDescription += "\n";
			}
		}

		return offerDescription;
	}

	/// <summary>
	/// Sums over every chest reward whose first reward type matches: the chest count times each of
	/// its reward counts, all entries included. Two chests holding 50 and 30 give 2×50 + 2×30 =
	/// 160.
	/// </summary>
	private int GetChestRewardCountByType(string resourceType)
	{
		int rewardCount = 0;
		ChestData chestData = null;
		for (int i = 0; i < curOfferData.rewardsList.Count; i++) 
		{
			if(curOfferData.rewardsList[i].type.Equals(RewardManager.TYPE_CHEST))
			{
				chestData = ChestManager.GetInstance().GetChestDataById(curOfferData.rewardsList[i].valueObject.id);
				// Like the description loop, unknown chests are skipped.
				if(chestData != null && resourceType.Equals(chestData.rewardList[0].type))
				{
					for (int j = 0; j < chestData.rewardList.Count; j++) 
					{
						rewardCount += curOfferData.rewardsList[i].valueObject.count * chestData.rewardList[j].valueObject.count;
					}
				}
			}
		}
		return rewardCount;
	}

	/// <summary>
	/// Unknown types get an empty string, so their line shows the count alone.
	/// </summary>
	private string GetSubDesc(string key)
	{
		string subDesc = string.Empty;
		if(key.Equals(RewardManager.TYPE_FOOD))
		{
			subDesc = StringsConstants.food;
		}
		else if(key.Equals(RewardManager.TYPE_BONE))
		{
			subDesc = StringsConstants.daily_reward_token;
		}
		else if(key.Equals(RewardManager.TYPE_EXP))
		{
			subDesc = StringsConstants.exp;
		}
		else if(key.Equals(RewardManager.TYPE_DIAMOND))
		{
			subDesc = StringsConstants.buy_diamonds;
		}
		else if(key.Equals(RewardManager.TYPE_COIN))
		{
			subDesc = StringsConstants.coins;
		}
		return subDesc;
	}

	/// <summary>
	/// Inits the rewards.
	/// </summary>
	/// <param name="rewardsList">Rewards list.</param>
	private void InitRewards(List<RewardData> rewardsList)
	{
		// Old reward items are destroyed first, so rebuilding does not duplicate them.
		this.ClearLockedDogUnlockRewards();
		if(rewardsList != null && rewardsList.Count > 0)
		{
			for (int i = 0; i < rewardsList.Count; i++)
			{
				this.CreateOfferRewards(rewardsList[i], i);
			}
		}
		else
		{
			rewardsContainer.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Creates the offer reward item.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="index">Index.</param>
	private void CreateOfferRewards(RewardData data, int index)
	{
		try
		{	
			OfferItem item = NGUITools.AddChild(rewardGridView, rewardItemPrefab).GetComponent<OfferItem>();
			item.Init(data, false);
			// The grid is repositioned after each added item.
			this.rewardGridView.GetComponent<UIGrid>().Reposition();
			this.rewardItemList.Add(item);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
			Debug.Log(e.StackTrace);
			throw e;
		}
	}

	/// <summary>
	/// Clears the locked dog unlock rewards.
	/// </summary>
	private void ClearLockedDogUnlockRewards()
	{
		while (this.rewardGridView.transform.childCount > 0)
		{
			NGUITools.Destroy(this.rewardGridView.transform.GetChild(0).gameObject);
		}
	}

	public void InitBundleItem(OfferData offerData)
	{
		curOfferData = offerData;
		switch(curOfferData.OfferId)
		{
			// Offer id "8" is the pick-your-dog offer and needs no timer, price or reward grid.
			case PICK_YOUR_DOG_OFFER_ID:
				title.text = curOfferData.Name;
				discountPriceLabel.text = StringsConstants.choose_your_dog;
				desc.text = curOfferData.Description;
				bundleTimer.gameObject.SetActive(false);
				priceLabel.gameObject.SetActive(false);
				rewardGridView.gameObject.SetActive(false);
				specialIcon.gameObject.SetActive(true);
				specialIconLabel.text = StringsConstants.one_time_offer;
				line.gameObject.SetActive(false);
				EventDelegate.Add(buyBtn.onClick, ChooseThedog);
				break;
			default:
				specialIcon.gameObject.SetActive(false);
				// Shows the starting time at once, before the first timer tick.
				timerValue.text = util.Util.convertTimeInSecondsToString(curOfferData.EndDate);
				SetOffersTimer();
				title.text = curOfferData.Name;
				// Prices are shown as a "$" prefix on the raw value, with no currency formatting.
				discountPriceLabel.text = "$" + curOfferData.DiscountPrice;
				priceLabel.text = "$" + curOfferData.Price;
				desc.text = CreateBundleDescription();
				EventDelegate.Add(buyBtn.onClick, BuyOffer);
				rewardGridView.GetComponent<UIGrid>().Reposition();
				InitRewards(offerData.rewardsList);
				break;
		}
	}

	public void UpdateView()
	{
		// Drops this offer from the manager's list and redraws the bundles dialog, if open, with
		// the offers that remain.
		manager.SpecialOfferManager.GetInstance().offerDataList.Remove(curOfferData);
		if(GameScene.instance.specialBundlesDialogScript != null)
		{
			GameScene.instance.specialBundlesDialogScript.UpdateBundlesView(manager.SpecialOfferManager.GetInstance().offerDataList);
		}
	}

	public void ChooseThedog()
	{
		if(GameScene.instance.specialBundlesDialogScript != null)
		{
			GameScene.instance.specialBundlesDialogScript.Hide();
		}
		DialogManager.GetInstance().ShowAlmanacDialog(curOfferData);
	}

	public void BuyOffer()
	{
		// The offer is registered as the payment target on every path, before the currency check.
		SpecialOfferManager.GetInstance().SetPayedOfferData(curOfferData);
		if(curOfferData.isDiamondCurrency)
		{
			// The cast drops any fraction of the price: 9.99 becomes 9 for both this check and the
			// charge.
			if(DataManager.GetInstanse().userData.feather < (int)curOfferData.DiscountPrice)
			{
				// With payments disabled the user gets a toast instead of the buy-currency dialog.
				if(DataManager.GetInstanse().userData.configData.disablePayment)
				{
					util.Util.ShowToastMassage(StringsConstants.have_not_money,Color.white, util.UtilConstants.TOAST_TIME);
				}
				else
				{
					DialogManager.GetInstance().ShowBuyFeatherDialog(); 
				}
			}
			else
			{
				// In-game payment completes immediately: the charge action runs, then
				// PurchaseCompleted.
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_BUY_OFFER, (int)curOfferData.DiscountPrice, false);
				SpecialOfferManager.GetInstance().PurchaseCompleted();
			}
		}
		else
		{
			// For store purchases the SKU and price go into Purchaser's static fields before
			// BuyNonConsumable. PurchaseCompleted is not called from this path.
			Purchaser.kProductIDNonConsumable = curOfferData.Sku;
			Purchaser.dollarPrice = curOfferData.DiscountPrice;
			Purchaser.GetInstance().BuyNonConsumable();
		}
	}
}
