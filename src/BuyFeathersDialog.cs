/*
 * Shows four feather packages from configData.paymentPackagesFeathers and starts a store purchase
 * for the chosen row. Show switches to the newBg layout, closes an open possibleContentDialog,
 * fills the rows through InitFeatherBuy, wires each row button to hide the dialog and call
 * Purchaser, then swaps touches and sets the texts before the base Show. InitFeatherBuy passes the
 * discount flags to SetFeatherStrikedText, which may call SetDiscountBadge to fill both badge
 * labels. WatchVideo grants adRewardFeathers through an ad callback, and Hide restores shop
 * touches, depending on the gameScene that Show assigned.
 */
using System;
using UnityEngine;
using manager;

public class BuyFeathersDialog : Dialog
	{
		public UILabel row1FeatherLabel;

		public UILabel row2FeatherLabel;

		public UILabel row3FeatherLabel;

		public UILabel row4FeatherLabel;

		public UILabel row1ForLabel;

		public UILabel row2ForLabel;

		public UILabel row3ForLabel;

		public UILabel row4ForLabel;

		public UILabel row1BuyLabel;

		public UILabel row2BuyLabel;

		public UILabel row3BuyLabel;

		public UILabel row4BuyLabel;

		public UILabel row1DollarSighLabel;

		public UILabel row2DollarSighLabel;

		public UILabel row3DollarSighLabel;

		public UILabel row4DollarSighLabel;

		public UILabel row1DiscountSighLabel;

		public UILabel row2DiscountSighLabel;

		public UILabel row3DiscountSighLabel;

		public UILabel row4DiscountSighLabel;

		public UISprite strikedSprite1;

		public UISprite strikedSprite2;

		public UISprite strikedSprite3;

		public UISprite strikedSprite4;

		public UISprite badge;

		public UISprite newBadge;

		public UIButton row1BuyBtn;

		public UIButton row2BuyBtn;

		public UIButton row3BuyBtn;

		public UIButton row4BuyBtn;

		public UIButton closeBtn;

		public UISprite bg;

		public UISprite newBg;

		public UILabel title;

		public UILabel hiddenTitle;

		public GameObject rowsContainer;

		public GameObject bgTransform;

		public GameObject newBgTransform;

		public GameObject videoRow;

		public UILabel videoFeatherLabel;

		public UILabel badgeLabel;

		public UILabel badgeNewLabel;

		private string discount20 = "discount_20";

		private string discount30 = "discount_30";

		private string discount40 = "discount_40";

		private string discount50 = "discount_50";

	public override void InitDialogMode()
	{
		// Registers MODE_TYPE_FORCE_SHOW in the dialogModes list kept by the Dialog base.
		this.dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
	}

	public override void Show()
	{
		// Only the newBg layout is used: the old bg and the video row are hidden, and the rows
		// move to the world position of newBgTransform so they line up with the new background.
		this.newBg.gameObject.SetActive(true);
		this.bg.gameObject.SetActive(false);
		this.videoRow.gameObject.SetActive(false);
		this.rowsContainer.transform.position = this.newBgTransform.transform.position;
		EventDelegate.Add(this.closeBtn.onClick, delegate()
		{
			this.Hide();
		});
		this.gameScene = GameScene.instance;
		// Each link is null-checked, so a missing scene or content dialog just skips the close;
		// the gameScene calls later in Show still need a scene.
		if (this.gameScene != null && this.gameScene.possibleContentDialog != null && this.gameScene.possibleContentDialog.IsOpen)
		{
			this.gameScene.possibleContentDialog.Hide();
		}
		this.InitFeatherBuy();
		EventDelegate.Add(this.row1BuyBtn.onClick, delegate()
		{
			this.Hide();
			// Each row hides first, then writes its sku from feather_skus and its price from field
			// 1 of the same package into Purchaser's static fields right before BuyNonConsumable;
			// row i pairs feather_skus[i] with paymentPackagesFeathers[i].
			Purchaser.kProductIDNonConsumable = DataManager.GetInstanse().userData.configData.feather_skus[0];
			Purchaser.dollarPrice = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[0][1];
			Purchaser.GetInstance().BuyNonConsumable();
		});
		EventDelegate.Add(this.row2BuyBtn.onClick, delegate()
		{
			this.Hide();
			Purchaser.kProductIDNonConsumable = DataManager.GetInstanse().userData.configData.feather_skus[1];
			Purchaser.dollarPrice = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[1][1];
			Purchaser.GetInstance().BuyNonConsumable();
		});
		EventDelegate.Add(this.row3BuyBtn.onClick, delegate()
		{
			this.Hide();
			Purchaser.kProductIDNonConsumable = DataManager.GetInstanse().userData.configData.feather_skus[2];
			Purchaser.dollarPrice = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[2][1];
			Purchaser.GetInstance().BuyNonConsumable();
		});
		EventDelegate.Add(this.row4BuyBtn.onClick, delegate()
		{
			this.Hide();
			Purchaser.kProductIDNonConsumable = DataManager.GetInstanse().userData.configData.feather_skus[3];
			Purchaser.dollarPrice = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[3][1];
			Purchaser.GetInstance().BuyNonConsumable();
		});
		this.gameScene.GetComponent<InputController>().EnableUITouches();
		// Shop touches stay off while the dialog is open; Hide turns them back on.
		this.gameScene.ShopDialogScript.DisableShopTouches();
		this.title.text = StringsConstants.buy_diamonds;
		this.hiddenTitle.text = StringsConstants.buy_diamonds;
		this.row1ForLabel.text = StringsConstants.for_text;
		this.row2ForLabel.text = StringsConstants.for_text;
		this.row3ForLabel.text = StringsConstants.for_text;
		this.row4ForLabel.text = StringsConstants.for_text;
		this.row1BuyLabel.text = StringsConstants.buy;
		this.row2BuyLabel.text = StringsConstants.buy;
		this.row3BuyLabel.text = StringsConstants.buy;
		this.row4BuyLabel.text = StringsConstants.buy;
		base.Show();
	}

	public void WatchVideo()
	{
		// Without an available ad the player only gets a toast and no reward.
		if (AdvertManager.GetInstance().AdExists())
		{
			AdvertManager.GetInstance().ShowAd(delegate()
			{
				// The reward is granted only inside the callback passed to ShowAd, not when
				// WatchVideo runs; the coin animation also needs gameScene, which Show sets.
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FEATHER, DataManager.GetInstanse().userData.configData.adRewardFeathers, false);
				if (this.gameScene != null)
				{
					util.Util.AnimateMoney(DataManager.GetInstanse().userData.configData.adRewardFeathers, false, null, true, -15, false, CoinPrefab.Type.Diamond);
				}
			});
		}
		else
		{
			util.Util.ShowToastMassage(StringsConstants.no_video_available, Color.white, util.UtilConstants.TOAST_TIME);
		}
	}

	public void InitFeatherBuy()
	{
		// Packages are indexed [row][field]: 0 is the feather amount, 1 the price and 2 the
		// discount-label price, so four packages are needed. A package of 50, 5 and 8 shows 50, $5
		// and, with discounts on, $8.
		this.row1FeatherLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[0][0].ToString();
		this.row2FeatherLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[1][0].ToString();
		this.row3FeatherLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[2][0].ToString();
		this.row4FeatherLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[3][0].ToString();
		this.row1DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[0][1].ToString();
		this.row2DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[1][1].ToString();
		this.row3DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[2][1].ToString();
		this.row4DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[3][1].ToString();
		this.SetFeatherStrikedText(DataManager.GetInstanse().userData.configData.showDiscountOnFeatherPackages, DataManager.GetInstanse().userData.configData.showDiscountBadge);
	}

	public void SetFeatherStrikedText(bool isDiscountOnFeatherPackages, bool showDiscoutBadge)
	{
		// With discounts on, strike sprites and discount labels of all four rows are shown; badges
		// change only when showDiscoutBadge is true and otherwise keep their state.
		if (isDiscountOnFeatherPackages)
		{
			this.strikedSprite1.gameObject.SetActive(true);
			this.strikedSprite2.gameObject.SetActive(true);
			this.strikedSprite3.gameObject.SetActive(true);
			this.strikedSprite4.gameObject.SetActive(true);
			this.row1DiscountSighLabel.gameObject.SetActive(true);
			this.row2DiscountSighLabel.gameObject.SetActive(true);
			this.row3DiscountSighLabel.gameObject.SetActive(true);
			this.row4DiscountSighLabel.gameObject.SetActive(true);
			this.row1DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[0][2].ToString();
			this.row2DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[1][2].ToString();
			this.row3DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[2][2].ToString();
			this.row4DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesFeathers[3][2].ToString();
			if (showDiscoutBadge)
			{
				this.SetDiscountBadge(DataManager.GetInstanse().userData.configData.discountBadgeValue);
			}
		}
		else
		{
			// With discounts off, strike sprites and both badges are hidden; the discount labels
			// are left as they are.
			this.strikedSprite1.gameObject.SetActive(false);
			this.strikedSprite2.gameObject.SetActive(false);
			this.strikedSprite3.gameObject.SetActive(false);
			this.strikedSprite4.gameObject.SetActive(false);
			this.badge.gameObject.SetActive(false);
			this.newBadge.gameObject.SetActive(false);
		}
	}

	public void SetDiscountBadge(int badgeValue)
	{
		// Visibility and text come from configData.discountBadgeValue: 0 hides both badges, any
		// other value shows both with the same text, e.g. 30 gives "30% " followed by
		// discountLabel.
		if (DataManager.GetInstanse().userData.configData.discountBadgeValue == 0)
		{
			this.badge.gameObject.SetActive(false);
			this.newBadge.gameObject.SetActive(false);
		}
		else
		{
			this.badge.gameObject.SetActive(true);
			this.newBadge.gameObject.SetActive(true);
			this.badgeLabel.text = DataManager.GetInstanse().userData.configData.discountBadgeValue.ToString() + "% " + StringsConstants.discountLabel;
			this.badgeNewLabel.text = DataManager.GetInstanse().userData.configData.discountBadgeValue.ToString() + "% " + StringsConstants.discountLabel;
		}
	}

	public override void Hide()
	{
		// Matches the DisableShopTouches in Show; gameScene must already be set there.
		this.gameScene.ShopDialogScript.EnableShopTouches();
		base.Hide();
	}
}
