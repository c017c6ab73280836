/*
 * Shows the one offer held as payedOfferData in SpecialOfferManager and lets the player buy it.
 * Awake wires the close and buy buttons once. Init copies the offer into the labels, picks diamond
 * or dollar signs, works out the discount percent and rebuilds a row of reward items with plus
 * signs between them. BuyOffer pays from the feather balance for diamond-priced offers, or through
 * Purchaser for real-money offers. Init must run before BuyOffer, since both use the offerData
 * field that Init fills.
 */
using UnityEngine;
using manager;
using System.Collections.Generic;
using data;

public class SpecialOfferDialog : Dialog
{
    public static readonly string percentStr = "{0}%\n";

    /// <summary>
    /// Sets the gap between reward items as a fraction of one item's width.
    /// </summary>
    public static readonly float plusWidthCoef = 0.85f;

    public GameObject offerItemPrefab;
    public GameObject plusSpriteObj;
    public Transform background;
    public UILabel title;
    public UILabel description;
    public UILabel priceDiscount;
    public UILabel price;
    public UILabel percent;
    public UIButton buyButton;
    public UILabel buyButtonLabel;
    public UIButton closeBtn;

    public UILabel oldDollarSign;
    public UILabel newDollarSign;
    public UISprite oldDiamondSign;
    public UISprite newDiamondSign;

    private OfferData offerData;

    public List<OfferItem> offerItems = new List<OfferItem>();
    public List<GameObject> plusSprites = new List<GameObject>();

    public void Awake()
    {
        EventDelegate.Add(closeBtn.onClick, this.Hide);
        EventDelegate.Add(buyButton.onClick, BuyOffer);
    }

    public override void InitDialogMode()
    {
        dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
    }

    public void Init()
    {
        offerData = SpecialOfferManager.GetInstance().payedOfferData;

        title.text = SpecialOfferManager.GetInstance().payedOfferData.Name;
        // An empty name or description in the offer data falls back to a default string.
        if (title.text.Equals(string.Empty))
        {
            title.text = StringsConstants.value_pack;
        }
        description.text = SpecialOfferManager.GetInstance().payedOfferData.Description;
        if (description.text.Equals(string.Empty))
        {
            description.text = StringsConstants.one_time_offer;
        }
        priceDiscount.text = offerData.DiscountPrice.ToString() ;
        price.text = offerData.Price.ToString();
        buyButtonLabel.text = StringsConstants.buy_now;
        if (offerData.isDiamondCurrency)
        {
            newDiamondSign.gameObject.SetActive(true);
            oldDiamondSign.gameObject.SetActive(true);
            oldDollarSign.gameObject.SetActive(false);
            newDollarSign.gameObject.SetActive(false);
        }
        else
        {
            oldDollarSign.gameObject.SetActive(true);
            newDollarSign.gameObject.SetActive(true);
            newDiamondSign.gameObject.SetActive(false);
            oldDiamondSign.gameObject.SetActive(false);
        }
        // The discount percent is truncated toward zero. Price 10 and DiscountPrice 7 give
        // (int)(100*3/10) = 30, shown as "30%" on one line with the off text on the next.
        percent.text = string.Format(percentStr, (int)(100f * (offerData.Price - offerData.DiscountPrice) / offerData.Price)) + StringsConstants.off_text;

        ClearItems();
        CreateItems();
    }

    public void ClearItems()
    {
        offerItems.Clear();
        plusSprites.Clear();

        // Removes every child of background, so prefab instances from a previous Init are gone
        // before CreateItems adds new ones.
        while (background.transform.childCount > 0)
        {
            NGUITools.Destroy(background.transform.GetChild(0).gameObject);
        }
    }

    public void CreateItems()
    {
        // Lays out n items and m = n - 1 plus signs on one row centred on x = 0, one step of width
        // + plusWidth apart.
        float n = offerData.rewardsList.Count;

        float m = n - 1;
        float width = offerItemPrefab.GetComponent<OfferItem>().GetWidth();
        float plusWidth = width * plusWidthCoef;

        // For example, n = 3 and width 100 give a step of 185, placing items at -185, 0 and 185.
        // With m = 2, y0 = -92.5 puts the plus signs at -92.5 and 92.5, each halfway between two
        // items.
        float x0 = -(n - 1) / 2f * (width + plusWidth);
        for(int i = 0; i < n; i++)
        {
            GameObject offerObj = NGUITools.AddChild(background.gameObject, offerItemPrefab);
            OfferItem offerItemScript = offerObj.GetComponent<OfferItem>();
            offerObj.transform.localPosition = Vector3.right * (x0 + i * (width + plusWidth));
            // Only the first item gets true as its second argument.
            offerItemScript.Init(offerData.rewardsList[i], i == 0);
            offerItems.Add(offerItemScript);
        }

        float y0 = -(m - 1) / 2f * (width + plusWidth);
        for (int i = 0; i < m; i++)
        {
            GameObject plusSpriteObject = NGUITools.AddChild(background.gameObject, plusSpriteObj);
            plusSpriteObject.transform.localPosition = Vector3.right * (y0 + i * (width + plusWidth));
            plusSprites.Add(plusSpriteObject);
        }

    }

    public void BuyOffer()
    {
        SpecialOfferManager.GetInstance().SetPayedOfferData(offerData);
        if (offerData.isDiamondCurrency)
		{
       		// DiscountPrice is cut to an int for both the balance check and the charge.
       		if (DataManager.GetInstanse().userData.feather < (int) offerData.DiscountPrice)
	        {
	            // With payments disabled the player only gets a toast; otherwise the feather shop
	            // opens. Neither path buys the offer.
	            if (DataManager.GetInstanse().userData.configData.disablePayment)
	            {
					util.Util.ShowToastMassage(StringsConstants.have_not_money, Color.white, util.UtilConstants.TOAST_TIME);
	                return;
	            }
	            DialogManager.GetInstance().ShowBuyFeatherDialog();
	        }
	        else
	        {
	        	// With enough feathers, the action charges the discounted price and the manager is
	        	// told the purchase finished.
	        	ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_BUY_OFFER, (int) offerData.DiscountPrice);
				SpecialOfferManager.GetInstance().PurchaseCompleted();
	        }
		}
		else
		{
			// Real-money offers pass the SKU and discounted price through Purchaser's static
			// fields, so these must be set before the store purchase starts.
			Purchaser.kProductIDNonConsumable = offerData.Sku;
			Purchaser.dollarPrice = offerData.DiscountPrice;
			Purchaser.GetInstance().BuyNonConsumable();
		}
    }
}
