using data;
using UnityEngine;

/// <summary>
/// Confirms buying (or setting) a shop item, with its picture and price.
/// </summary>
public class ItemBuyDialog : Dialog
{
	public UILabel buyLabel;
	public UILabel titleLabel;
	public UILabel priceLabel;
	public UITexture image;

	public ShopItemData shopItemData { get; set; }

	public void InitItemBuy(ShopItemData shopItemData, Texture image)
	{
		this.shopItemData = shopItemData;
		titleLabel.text = shopItemData.Name;
		priceLabel.text = shopItemData.Price.ToString();
		this.image.mainTexture = image;
	}
}
