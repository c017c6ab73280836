using System;
using System.Collections;
using data;
using manager;
using UnityEngine;

/// <summary>
/// Confirms buying (or setting) a shop item, with its picture and price. Buying pays the price and
/// puts the item up in the current room: a decoration among the room's items, a theme part in
/// place of the room's own, which goes to the inventory; food (IsFeed) adds its MaxValue to the
/// player's food instead. The room is synced after, so the server keeps it.
/// </summary>
public class ItemBuyDialog : Dialog
{
	public UILabel buyLabel;
	public UILabel titleLabel;
	public UILabel priceLabel;
	public UITexture image;
	public UIButton buyBtn;
	public UIButton closeBtn;

	public ShopItemData shopItemData { get; set; }

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_SUB_DIALOG);
	}

	public override void Show()
	{
		EventDelegate.Add(buyBtn.onClick, BuyItem);
		EventDelegate.Add(closeBtn.onClick, Hide);
		base.Show();
	}

	public void InitItemBuy(ShopItemData shopItemData, Texture image)
	{
		this.shopItemData = shopItemData;
		titleLabel.text = shopItemData.Name;
		// An item sold for diamonds shows its diamond price.
		priceLabel.text = (shopItemData.BuyPriceFeather > 0 ? shopItemData.BuyPriceFeather : shopItemData.Price).ToString();
		this.image.mainTexture = image;
	}

	public void BuyItem()
	{
		if (shopItemData.BuyPriceFeather > 0)
		{
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FEATHER, -shopItemData.BuyPriceFeather);
		}
		else
		{
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, -shopItemData.Price);
		}
		CageData cage = DataManager.GetInstanse().GetUserCurCage();
		if (shopItemData.Category.Equals(ShopDataManager.CATEGORY_THEME))
		{
			ThemeData old = cage.getCurrentThemeByType(shopItemData.Type);
			if (old != null)
			{
				InventoryManager.GetInstance().AddTheme(old);
			}
			cage.themeDataList[shopItemData.Type] = new ThemeData(new Hashtable { { "theme_id", shopItemData.ItemId }, { "type", shopItemData.Type }, { "name", shopItemData.Name } });
		}
		else if (shopItemData.IsFeed)
		{
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FOOD, shopItemData.MaxValue);
		}
		else
		{
			// The server keeps the ids the game gives its items.
			ItemData itemData = new ItemData(new Hashtable { { "user_item_id", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() }, { "item_id", shopItemData.ItemId }, { "name", shopItemData.Name }, { "price", shopItemData.Price }, { "buy_price_feather", shopItemData.BuyPriceFeather }, { "sell_price_coins", shopItemData.SellPriceCoins }, { "sell_price_feather", shopItemData.SellPriceFeather }, { "subcategory", shopItemData.SubCategory } });
			cage.addItemData(itemData);
			DataManager.GetInstanse().userData.AddItemCount(itemData);
			GameScene.instance.AddItem(itemData);
		}
		GameScene.instance.callSyncCage();
		Hide();
		GameScene.instance.ShopDialogScript.RefreshShopView();
	}
}
