/*
 * Shows four coin packages from configData.paymentPackagesCoins and closes on the close button or
 * any row button. Show sets gameScene, fills the rows through InitCoinBuy, wires the buttons and
 * swaps UI touches on and shop touches off before the base Show. Hide turns shop touches back on,
 * so it relies on gameScene from an earlier Show. InitCoinBuy passes the discount flags to
 * SetCoinStrikedText, which may call SetDiscountBadge.
 */
using UnityEngine;

public class BuyCoinsDialog : Dialog
	{
		public UILabel row1CoinLabel;

		public UILabel row2CoinLabel;

		public UILabel row3CoinLabel;

		public UILabel row4CoinLabel;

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

		public UIButton row1BuyBtn;

		public UIButton row2BuyBtn;

		public UIButton row3BuyBtn;

		public UIButton row4BuyBtn;

		public UILabel buyCoinsTitle;

		public UIButton closeBtn;

		/// <summary>
		/// Sprite names SetDiscountBadge picks for badge values 20, 30, 40 and 50.
		/// </summary>
		private string discount20 = "discount_20";

		private string discount30 = "discount_30";

		private string discount40 = "discount_40";

		private string discount50 = "discount_50";

	public override void Show()
	{
		EventDelegate.Add(this.closeBtn.onClick, delegate()
		{
			this.Hide();
		});
		this.gameScene = GameScene.instance;
		this.InitCoinBuy();
		// Each row button only hides the dialog; no purchase call is made from this class.
		EventDelegate.Add(this.row1BuyBtn.onClick, delegate()
		{
			this.Hide();
		});
		EventDelegate.Add(this.row2BuyBtn.onClick, delegate()
		{
			this.Hide();
		});
		EventDelegate.Add(this.row3BuyBtn.onClick, delegate()
		{
			this.Hide();
		});
		EventDelegate.Add(this.row4BuyBtn.onClick, delegate()
		{
			this.Hide();
		});
		this.gameScene.GetComponent<InputController>().EnableUITouches();
		this.gameScene.ShopDialogScript.DisableShopTouches();
		this.buyCoinsTitle.text = StringsConstants.buy_coins;
		base.Show();
	}

	public void InitCoinBuy()
	{
		// Packages are indexed [row][field]: field 0 is the coin count, 1 the price and 2 the
		// discount-label price, so the config needs at least four packages. A package holding 100,
		// 2 and 4 shows 100, $2 and, with discounts on, $4.
		this.row1CoinLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesCoins[0][0].ToString();
		this.row2CoinLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesCoins[1][0].ToString();
		this.row3CoinLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesCoins[2][0].ToString();
		this.row4CoinLabel.text = DataManager.GetInstanse().userData.configData.paymentPackagesCoins[3][0].ToString();
		this.row1DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[0][1].ToString();
		this.row2DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[1][1].ToString();
		this.row3DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[2][1].ToString();
		this.row4DollarSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[3][1].ToString();
		this.SetCoinStrikedText(DataManager.GetInstanse().userData.configData.showDiscountOnCoinPackages, DataManager.GetInstanse().userData.configData.showDiscountBadge);
	}

	public void SetCoinStrikedText(bool isDiscountOnCoinPackages, bool showDiscoutBadge)
	{
		// When on, all four strike sprites and discount labels are shown with field 2 of each
		// package; the badge changes only if showDiscoutBadge is also true, otherwise it keeps its
		// state.
		if (isDiscountOnCoinPackages)
		{
			this.strikedSprite1.gameObject.SetActive(true);
			this.strikedSprite2.gameObject.SetActive(true);
			this.strikedSprite3.gameObject.SetActive(true);
			this.strikedSprite4.gameObject.SetActive(true);
			this.row1DiscountSighLabel.gameObject.SetActive(true);
			this.row2DiscountSighLabel.gameObject.SetActive(true);
			this.row3DiscountSighLabel.gameObject.SetActive(true);
			this.row4DiscountSighLabel.gameObject.SetActive(true);
			this.row1DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[0][2].ToString();
			this.row2DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[1][2].ToString();
			this.row3DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[2][2].ToString();
			this.row4DiscountSighLabel.text = "$" + DataManager.GetInstanse().userData.configData.paymentPackagesCoins[3][2].ToString();
			if (showDiscoutBadge)
			{
				this.SetDiscountBadge(DataManager.GetInstanse().userData.configData.discountBadgeValue);
			}
		}
		else
		{
			// When off, strike sprites and the badge are hidden; the discount labels keep whatever
			// state and text they already had.
			this.strikedSprite1.gameObject.SetActive(false);
			this.strikedSprite2.gameObject.SetActive(false);
			this.strikedSprite3.gameObject.SetActive(false);
			this.strikedSprite4.gameObject.SetActive(false);
			this.badge.gameObject.SetActive(false);
		}
	}

	public void SetDiscountBadge(int badgeValue)
	{
		// Only 20, 30, 40 and 50 have sprites: 30 selects discount_30 and 25 hides the badge; a
		// match sets the sprite name without reactivating the badge.
		if (badgeValue == 20)
		{
			this.badge.spriteName = this.discount20;
		}
		else if (badgeValue == 30)
		{
			this.badge.spriteName = this.discount30;
		}
		else if (badgeValue == 40)
		{
			this.badge.spriteName = this.discount40;
		}
		else if (badgeValue == 50)
		{
			this.badge.spriteName = this.discount50;
		}
		else
		{
			this.badge.gameObject.SetActive(false);
		}
		// This reads the config value rather than badgeValue, so a config value of 0 hides the
		// badge whatever was passed.
		if (DataManager.GetInstanse().userData.configData.discountBadgeValue == 0)
		{
			this.badge.gameObject.SetActive(false);
		}
	}

	public override void Hide()
	{
		// Pairs with the DisableShopTouches call in Show.
		this.gameScene.ShopDialogScript.EnableShopTouches();
		base.Hide();
	}
}
