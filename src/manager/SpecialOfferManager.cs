/*
 * Keeps the user's special offers in a lazily created singleton and carries an offer purchase
 * through to its reward. Init appends offers parsed from JSON, and AddOffer adds one if its id is
 * not already listed. BuyOfferFromMiniShop stores the offer and an optional pet. It then either
 * spends feathers and completes at once, or passes the SKU and price to Purchaser.
 * PurchaseCompleted grants the offer's rewards, or a single card for the pet. It then asks the
 * server to end the user's offer and drops the offer from the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using data;

namespace manager
{
	public class SpecialOfferManager
	{
		public IList<OfferData> offerDataList = new List<OfferData>();
		public OfferData payedOfferData;
		public FlingerItemData petData;

		public static readonly int HIDDEN_VALUE_FOR_RESPIN_FLOW = 2;
		/// <summary>
		/// HttpClientManager.addOfferForUser's action that forgets when the user bought the offer.
		/// </summary>
		public static readonly string ACTION_RESET_BOUGHT_DATE = "reset_bought_date";

		/// <summary>
		/// The user's offers by offer id.
		/// </summary>
		public Dictionary<string, OfferData> allOffers
		{
			// A new dictionary is built on each read, so changing it does not change
			// offerDataList. When ids repeat, the later offer wins.
			get
			{
				Dictionary<string, OfferData> offers = new Dictionary<string, OfferData>();
				foreach (OfferData offer in offerDataList)
				{
					offers[offer.OfferId] = offer;
				}
				return offers;
			}
		}

		/// <summary>
		/// The ids of the user's offers bought before.
		/// </summary>
		public List<string> boughtOffers
		{
			get
			{
				List<string> ids = new List<string>();
				foreach (OfferData offer in offerDataList)
				{
					// An offer counts as bought when its boughtDate is greater than zero.
					if (offer.boughtDate > 0)
					{
						ids.Add(offer.OfferId);
					}
				}
				return ids;
			}
		}

		public SpecialOfferManager ()
		{
		}

		private static SpecialOfferManager instance	=	null;

		public static	SpecialOfferManager GetInstance()
		{
			if(instance	==	null)
			{
				instance	=	new SpecialOfferManager();
			}

			return instance;
		}

		public void Init(object userOffersJson)
		{
			// The argument must be a List<object> of dictionaries, or the cast throws. Offers are
			// appended, so calling Init twice lists them twice.
			IList<object> jsonUserOffersList	=	(List<object>) userOffersJson;
			for( int i	=	 0; i < jsonUserOffersList.Count; i++ )
			{
				offerDataList.Add(new OfferData((IDictionary)jsonUserOffersList[i]));
			}
		}

		/// <summary>
		/// Makes the offer available to the user again, unless it already is.
		/// </summary>
		public void AddOffer(OfferData offerData)
		{
			foreach (OfferData offer in offerDataList)
			{
				// Matching is by OfferId alone, so an incoming offer with a listed id is dropped
				// even if its other data differ.
				if (offer.OfferId.Equals(offerData.OfferId))
				{
					return;
				}
			}
			offerDataList.Add(offerData);
		}

		public bool OfferExists()
		{
			// Returns true when at least one offer is listed.
			return (offerDataList != null && offerDataList.Count != 0);
		}

		public void SetPayedOfferData(OfferData offerData)
		{
			payedOfferData = offerData;
		}

		public void PurchaseCompleted()
		{
			if(petData == null)
			{
				ChestManager.SEND_GET_CHESTS_REQUEST	=	false;
				RewardManager.GetInstance().GiveTrueReward(payedOfferData.rewardsList, false, string.Empty, null);

				HttpClientManager.getInstance().SetOfferEndDate(payedOfferData.UserOfferId, new HttpClientManager.RequestObject());
				offerDataList.Remove(payedOfferData);
				payedOfferData	=	null;

				if(GameScene.instance.specialBundlesDialogScript != null)
				{
					GameScene.instance.specialBundlesDialogScript.Hide();
				}
			}else{
				// The pet's card is looked up through its bird's cardId and cloned, so setting
				// count to 1 leaves the shop's card unchanged.
				CardData data = ShopDataManager.GetInstance().GetCardById(ShopDataManager.GetInstance().GetBirdById(petData.birdId).cardId).Clone();
				data.count	=	1;
				RewardData rewardData = new RewardData(data);
				List<RewardData> rewardList = new List<RewardData>();
					
				rewardList.Add(rewardData);
				DialogManager.GetInstance().ShowCardDialog(rewardList, Dialog.MODE_TYPE_QUEUE_LAST, string.Empty);

				HttpClientManager.getInstance().SetOfferEndDate(payedOfferData.UserOfferId, new HttpClientManager.RequestObject());
				offerDataList.Remove(payedOfferData);

				petData	=	null;
				// Both fields are cleared so that the next purchase starts with no pet and no
				// pending offer.
				payedOfferData	=	null;
			}
		}

		public void ShowSpecialOfferButton()
		{
			GameScene.instance.specialOfferBtn.gameObject.SetActive(true);
			EventDelegate.Add(GameScene.instance.specialOfferBtn.GetComponent<UIButton>().onClick, delegate() 
			{
				DialogManager.GetInstance().ShowSpecialOfferDialog();
			});
		}

		public void BuyOfferFromMiniShop(FlingerItemData flingerItem,OfferData oData)
		{
			// A null offer does nothing, and petData is then left as it was.
			if (oData != null) {
				SetPayedOfferData (oData);
				petData = flingerItem;
				if (oData.isDiamondCurrency == true) {
					// When there are too few feathers, payedOfferData and petData stay set, and
					// the player sees either a toast or the feather shop.
					if (DataManager.GetInstanse().userData.feather < (int)oData.DiscountPrice) {
						if(DataManager.GetInstanse().userData.configData.disablePayment)
						{
							util.Util.ShowToastMassage (StringsConstants.have_not_money, Color.white, util.UtilConstants.TOAST_TIME);
						}
						else
							DialogManager.GetInstance ().ShowBuyFeatherDialog ();
					} else {
						ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_BUY_OFFER, (int)oData.DiscountPrice, false);
						PurchaseCompleted ();
					}
				} else {
					// For store purchases, the offer and pet stay stored after this returns, so
					// PurchaseCompleted can read them later.
					Purchaser.kProductIDNonConsumable = oData.Sku;
					Purchaser.dollarPrice = oData.DiscountPrice;
					Purchaser.GetInstance ().BuyNonConsumable ();
				}
			}
		}
	}
}
