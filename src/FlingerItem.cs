/*
 * Renders one scrollable shop or inventory cell with NGUI widgets, changing its layout according
 * to the runtime type of the FlingerItemData it is given. InitFlingerItem caches the data, index,
 * scene and user data, fills localized labels and resets default visibility. It then tests the
 * data type in a fixed order (shop item, shop bird card, bird, item, theme, chest) and runs the
 * first branch that matches; later steps inside a branch deliberately override earlier ones.
 * Pictures load lazily: InitImageLoad only records a URL and raises a flag, Update sends one
 * AssetManager request on the next frame, and ImgDownloadComplete assigns the cached texture if
 * the file name matches. Chest cells go through the Set*Mode methods, which hide every chest
 * button, store the mode and this cell on the ChestData, and wire click handlers that call
 * ChestManager.
 */
using System.IO;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using data;
using util;
using manager;
using texturePacker;
using System;
using UnityEngine.UI;

public class FlingerItem : MonoBehaviour {

	#region STATIC


	/// <summary>
	/// Tints multiplied into a UITexture's color: blackWhite (165/255 ≈ 0.65 per channel) greys out
	/// the picture of a locked entry, and white restores it to normal.
	/// </summary>
	Color blackWhite = new Color32 (165,165,165,255);
	Color white = new Color32 (255, 255, 255, 255);
	Color CardTransparentColor = new Color32(255,255,255,103);
	
	/// <summary>
	/// Sprite names applied to all four states of the sell button by SetSellBtnView, through
	/// EnableSellBtn and DisableSellBtn.
	/// </summary>
	public static readonly string sellBtnNormalName = "btn_red";
	public static readonly string btnDisabledName = "btn_disabled";

	/// <summary>
	/// Price icon sprites, chosen in InitFlingerItem by which of the two shop prices is nonzero.
	/// </summary>
	private static readonly string COIN_IMG = "coin";
	private static readonly string FEATHER_IMG = "feather";

	/// <summary>
	/// The coin and feather buy-button sprites hold the same string, so changing currency does not
	/// change the button's look; the level-limit check in InitFlingerItem then overwrites
	/// normalSprite with btn_blue or btn_disabled anyway.
	/// </summary>
	private static readonly string COIN_BTN_MODE = "flinger_buy_btn";
	private static readonly string COIN_BTN_PRESSED_MODE = "flinger_buy_btn_pressed";

	/// <summary>
	/// Buy-button sprite for the theme that is currently applied in the cage.
	/// </summary>
	public static readonly string CURRENT_THEME_BTN = "flinger_btn_simple";

	private static readonly string FEATHER_BTN_MODE = "flinger_buy_btn";
	private static readonly string FEATHER_BTN_PRESSED_MODE = "flinger_buy_btn_pressed";

	/// <summary>
	/// Card background sprites, indexed by RarityId 1 to 5 in SetCardDynamicBgColorByRarityId;
	/// CARD_COMMON is also the plain background that shop items reset to.
	/// </summary>
	public static readonly string CARD_COMMON = "card_common";
	public static readonly string CARD_UNCOMMON = "card_uncommon";
	public static readonly string CARD_RARE= "card_rare";
	public static readonly string CARD_EPIC = "card_epic";
	public static readonly string CARD_LEGENDARY = "card_legendary";

	/// <summary>
	/// Greyed-out counterparts used by SetCardDisabledBg; the common one is the same
	/// cardItemDisabled sprite that InitFlingerItem puts on bg for locked entries.
	/// </summary>
	public static readonly string CARD_COMMON_DISABLED = "cardItemDisabled";
	public static readonly string CARD_UNCOMMON_DISABLED = "card_uncommon_disabled";
	public static readonly string CARD_RARE_DISABLED= "card_rare_disabled";
	public static readonly string CARD_EPIC_DISABLED = "card_epic_disabled";
	public static readonly string CARD_LEGENDARY_DISABLED = "card_legendary_disabled";

	#endregion

	#region PROPERTIES

	/// <summary>
	/// Set by InitFlingerItem; Update reads its Url and Path to request the picture, and
	/// InitPackInfoClick casts it to ChestData when the info button is clicked.
	/// </summary>
	public FlingerItemData flingerItemData{ get; set; }
	
	/// <summary>
	/// Optional layout grid for the badge icons; it must be repositioned after any badge is shown
	/// or hidden so the visible badges close the gaps.
	/// </summary>
	public UIGrid badgesGrid;
	
	#region IMAGE DOWNLOAD

	/// <summary>
	/// Only records the URL and raises the flag; the request itself is sent by Update on the next
	/// frame, once. Both textures are cleared so the picture of earlier data does not stay on
	/// screen while the new one loads; the clearing is skipped unless both textures are assigned.
	/// </summary>
	public void InitImageLoad(FlingerItemData flingerItemData){
		this.downloadImage = true;
		this.downloadImageUrl = flingerItemData.Url;
		
		if(this.image != null && this.chestimage!= null){
			this.image.mainTexture = null;
			this.chestimage.mainTexture = null;
		}
	}

	/// <summary>
	/// Safe to call when no badge grid is assigned.
	/// </summary>
	public void RepositionBadgesGrid()
	{
		if(badgesGrid != null)
		{
			badgesGrid.Reposition();
		}
	}



	/// <summary>
	/// Callback passed to AssetManager.LoadImage by Update. It compares the text from the last '/'
	/// onward in the recorded URL and in the delivered path, e.g. ".../img/a.png" gives "/a.png"
	/// and "cache/a.png" gives "/a.png", so they match; a result whose file name differs from the
	/// current URL is ignored. Both strings need a '/', because LastIndexOf returns -1 otherwise
	/// and Substring(-1) throws.
	/// </summary>
	public void ImgDownloadComplete(string path){

		string imgSuffix = null;
		string pathSuffix = null;

		if(this.downloadImageUrl != null && path != null){
			imgSuffix = this.downloadImageUrl.Substring(this.downloadImageUrl.LastIndexOf("/"));
			pathSuffix = path.Substring(path.LastIndexOf("/"));
		}


		if(imgSuffix == null || pathSuffix == null || imgSuffix.Equals(pathSuffix) == false){
			return;
		}
		
		if(this.image == null && this != null && this.chestimage!= null){
			this.image = GetComponent<UITexture>();
			if(this.image == null && this.chestimage== null){
				return;
			}
		}
		
		
	    // The delivered path is the key into DataLoader's texture cache; the same texture goes to
	    // both image and chestimage, so whichever of the two the data type shows gets it (chests
	    // show chestimage, other entries show image).
	    this.image.mainTexture = loader.DataLoader.getInstance().textures[path] as Texture;
		this.chestimage.mainTexture = loader.DataLoader.getInstance().textures[path] as Texture;
    }

	/// <summary>
	/// Restarts the lazy load for the given data, through the same flag-and-Update path as
	/// InitFlingerItem.
	/// </summary>
	public void SetGoalItemImage(FlingerItemData flingerItemData)
	{
		InitImageLoad(flingerItemData);
	}

	public void SetUnlockViewColor(){
	}
    #endregion

	

	#endregion




//-----------------------------------------------------------

	#region CONSTANTS
	private static readonly int DOG_CARD_LIMIT;
	#endregion
	
	#region UNITY OBJECTS

	public GameObject rotateContainer;
	public UIPanel panel;
	public Vector2 widgetSize;
	public ShopDialog shopDialog;
	public int itemNumber;
	public int itemDataIndex;

	public UIButton buyBtn;
	public UILabel buyLabel;
	public UIButton inventoryBtn;
	public UILabel inventoryLabel;
	public UILabel cardUnlockLabel;
	public UILabel cardUnlockedLabel;
	
	public UILabel cardNameBlack;
	public UILabel cardSpeciesBlack;
	public UILabel cardNameWhite;
	public UILabel cardSpeciesWhite;
	
	
	/// <summary>
	/// Cached from DataManager in InitFlingerItem; methods that read it, such as UpdateCardsLabel's
	/// callers, must run after that call.
	/// </summary>
	private UserData userData;
	public UISprite buyBtnBg;
	public UISprite isAnimated;
	public UISprite isInteractble;
	public UILabel animatedLabel;
	public UILabel intractbleLabel;

	#endregion
	#region DOWNLOAD
	/// <summary>
	/// One-shot request flag: set by InitImageLoad and cleared by Update as soon as the request has
	/// been sent.
	/// </summary>
	private bool downloadImage;

	/// <summary>
	/// The URL of the latest request; ImgDownloadComplete matches callbacks against it, so a later
	/// InitImageLoad makes results for the earlier URL be ignored.
	/// </summary>
	private string downloadImageUrl;
	private string picPath;

	#endregion

	#region BIRD MODE 
	public UIButton petInfoBtn;
	/// <summary>
	/// Taken from GameScene.instance in InitFlingerItem; the chest click handlers read its
	/// possibleContentDialog and ShopDialogScript.
	/// </summary>
	private GameScene gameSCene;
	/// <summary>
	/// Title colour for entries the user can buy or use; the disabled specie colour replaces it on
	/// locked entries.
	/// </summary>
	public Color titleBrown;
	public GameObject position;
	#endregion
	#region CHEST MODE WIDGETS
	public GameObject chestContainer;
	public UIButton chestBtn;
	public UILabel chestLabel;
	public UILabel chestTimer;
	public UILabel chestCountLabel;
	public UISprite notificationSign;
	#endregion

	#region CARD WIDGETS

	public GameObject cardContainer;
	public UISprite BgLocked;
	public UISprite BgSimple;
	public UISprite BgTitle;
	public UISprite BgDynamic;
	public UISprite cardLockImage;
	public UISprite unlockedImg;
	public UILabel rarity;
	public UILabel cardName;
	public UILabel CradLeftToUnlock;
	public GameObject CardLeftToUnlockContainer;
	public UILabel CardLimitText;
	


	public Color commonColor;
	public Color uncommonColor;
	public Color epicColor;
	public Color legendaryColor;
	public Color rareColor;

	public Color TitleCommonColor;
	public Color TitleUncommonColor;
	public Color TitleEpicColor;
	public Color TitleLegendaryColor;
	public Color TitleRareColor;
	public Color CardNameDefaultColor;


	public UIButton cardUnlockButton;
	public UIButton cardBuyButton;
	public UILabel cardBuyLabel;
	public UILabel cardUseLabel;
	public UISprite cardUseValueBg;
	public UILabel cardUseValue;
	public UILabel cardBuyPrice;
	public UILabel UnlockBtnLimitTxt;

	public UIButton heartBtn;
	public UISprite heartBtnBg;
	#endregion

	#region CHEST MODE UNITY OBJECTS

	public UIButton chestOpenButton;
	public UIButton chestOpenButtonWithCount;
	public UIButton chestWatchButton;
	public UIButton chestBuyButton;
	public UILabel chestOpenLabel;
	public UILabel chestOpenWithCountLabel;
	public UILabel chestWatchLabel;
	public UILabel chestBuyLabel;
	public UILabel chestBuyPriceLabel;
	public UILabel chestOpenCountLabel;
	public UILabel chestNameLabel;
	public UISprite chestBuyCurrencySprite;

	#endregion

	#region NEW_LABELS
	public UILabel newLabel;
	public UILabel cardNewLabel;

	/// <summary>
	/// Position passed in by the caller; chest click handlers copy it into
	/// shopDialog.lastFlingerItemIndex together with the chest id.
	/// </summary>
	public int index;

	/// <summary>
	/// Clearing first means repeated initialisation leaves exactly one handler on the heart button.
	/// The gene id and mode are captured by value at setup time, so the dialog shows the state from
	/// that moment.
	/// </summary>
	public void InitHeartModeView(int geneId,bool isCollectMode){
		heartBtn.onClick.Clear ();
		EventDelegate.Add (heartBtn.onClick, ()=>{
			manager.DialogManager.GetInstance().ShowBreedingTipDialog(heartBtn.gameObject, geneId, isCollectMode);
		});
	}

	/// <summary>
	/// The cast to ChestData happens when the button is clicked and uses flingerItemData as it is
	/// then, so it throws InvalidCastException if the cell has since been given non-chest data;
	/// SetChestBuyMode is the only caller.
	/// </summary>
	public void InitPackInfoClick() {
		possibleInfoButton.onClick.Clear();
		EventDelegate.Add(possibleInfoButton.onClick, () => {
			manager.DialogManager.GetInstance().ShowPossibleRewardDialog(possibleInfoButton.gameObject, (ChestData)flingerItemData);
		});
	}

	/// <summary>
	/// Maps RarityId to a card background, e.g. 3 gives card_rare; values outside 1 to 5 leave the
	/// previous sprite in place. It also restores the unlocked text state (buy label shown,
	/// cards-left container hidden, enabled colours), which makes it the counterpart of
	/// SetCardDisabledBg.
	/// </summary>
	public void SetCardDynamicBgColorByRarityId(ShopBirdData shopBirdData)
	{
		if (shopBirdData.RarityId == 1)
		{
			BgDynamic.spriteName = CARD_COMMON;
		}
		
		else if (shopBirdData.RarityId == 2)
		{
			BgDynamic.spriteName = CARD_UNCOMMON;
		}
		if (shopBirdData.RarityId == 3)
		{
			BgDynamic.spriteName = CARD_RARE;
		}
		if (shopBirdData.RarityId == 4)
		{
			BgDynamic.spriteName = CARD_EPIC;
		}
		if (shopBirdData.RarityId == 5)
		{
			BgDynamic.spriteName = CARD_LEGENDARY;
		}
		
		//set not locked text color
		buyLabel.gameObject.SetActive(true);
		CardLeftToUnlockContainer.SetActive(false);
		dogSpecie.color = enabledSpecieColor;
		cardName.color = enabledSpecieColor;
	}
	
	/// <summary>
	/// Mirrors SetCardDynamicBgColorByRarityId with the disabled sprites and colours; it does not
	/// show CardLeftToUnlockContainer, so the caller handles that.
	/// </summary>
	public void SetCardDisabledBg(ShopBirdData shopBirdData)
	{
		buyLabel.gameObject.SetActive(false);
		dogSpecie.color = disabledSpecieColor;
		cardName.color = disabledSpecieColor;
		if (shopBirdData.RarityId == 1)
		{
			BgDynamic.spriteName = CARD_COMMON_DISABLED;
		}
		
		else if (shopBirdData.RarityId == 2)
		{
			BgDynamic.spriteName = CARD_UNCOMMON_DISABLED;
		}
		if (shopBirdData.RarityId == 3)
		{
			BgDynamic.spriteName = CARD_RARE_DISABLED;
		}
		if (shopBirdData.RarityId == 4)
		{
			BgDynamic.spriteName = CARD_EPIC_DISABLED;
		}
		if (shopBirdData.RarityId == 5)
		{
			BgDynamic.spriteName = CARD_LEGENDARY_DISABLED;
		}

	}

	public UIGrid starGrid;
	public GameObject starPrefab;

	public UISprite geneImage;
	public UILabel dogSpecie;
	public GameObject CardButtonsGrid;
	public UIButton cardNurtureButton;
	public UILabel cardNurtureLabel;
	public UIButton cardSellButton;
	public UILabel cardSellLabel;
	public UISprite backBg;

	public Color disabledSpecieColor;
	public Color enabledSpecieColor;
	
	/// <summary>
	/// Rebuilds the rating row with one star per rarity level, e.g. RarityId 4 gives four stars; a
	/// RarityId of zero or less leaves the row empty. isDisabled picks grey stars for locked cards.
	/// </summary>
	public void CreateStarView(ShopBirdData shopBirdData,bool isDisabled){
		
		ClearStarView ();
		for (int i = 0; i < shopBirdData.RarityId; i++) {
			CreateStarItem (isDisabled);
		}
	}

	/// <summary>
	/// Builds the sprite name from the gene id, e.g. geneId 7 gives "gene_7"; a sprite with that
	/// name has to exist in the atlas or the widget shows nothing.
	/// </summary>
	public void SetGeneImage(ShopBirdData shopBirdData){
		this.geneImage.spriteName = "gene_"+shopBirdData.geneId;
	}

	/// <summary>
	/// Any failure while adding the star is logged with its stack trace and thrown again, so the
	/// grid is repositioned only after a star was added.
	/// </summary>
	public void CreateStarItem(bool isDisabled){
		try {
			UISprite star = NGUITools.AddChild (this.starGrid.gameObject, this.starPrefab).GetComponent<UISprite>();

			if(isDisabled){
				star.spriteName = "disabledStar";
			}else{
				star.spriteName = "starRarity";
			}
		} catch(Exception e){
			Debug.Log(e.Message);
			Debug.Log(e.StackTrace);
			throw(e);
		}

		this.starGrid.Reposition ();
	}

	/// <summary>
	/// Always destroys child 0 until none are left. The loop relies on NGUITools.Destroy detaching
	/// the object from its parent before destroying it during play, which makes childCount drop at
	/// once.
	/// </summary>
	public void ClearStarView(){
		while (this.starGrid.transform.childCount > 0) {
			NGUITools.Destroy (this.starGrid.transform.GetChild (0).gameObject);
		}
	}

	#region USER_ACTIONS

	public UIButton possibleInfoButton;

	#endregion

	#region IMAGES

	public UISprite specialIcon;
	public UISprite newIcon;
	public UISprite cardNewIcon;
	public GameObject unlockLayout;
	public GameObject itemPropertiesContainer;
	public UISprite gender;
	
	#endregion

	#region UNITY_CONTROLLS

	public UILabel capacityValue;
	public UILabel cardsLimitLabel;
	public GameObject cardsLimitContainer;
	public GameObject salesContainer;
	public UISprite bg;
	public UILabel title;

	public UITexture image;
	public UITexture chestimage;

	public UILabel salesLabel;
	public UILabel unlockLabel;
	public UILabel sellsForLabel;
	public UILabel expLabel;

	public UILabel counterLabel;
	public UILabel useLabel;
	public UILabel packLabel;
	public UILabel packNameLabel;

	public UILabel dynamicLabel;

	public UISprite priceImg;
	public UISprite counterBg;
	public UILabel price;


	#endregion

	#endregion

	#region BUSSINES LOGIC
	/// <summary>
	/// Must run before any other method of this cell that reads userData, gameSCene or index. The
	/// type tests run in order and the first match wins, so a type derived from an earlier tested
	/// type takes that earlier branch. Inside the shop-item and shop-bird branches, later blocks
	/// deliberately override the visibility that earlier blocks set.
	/// </summary>
	public void InitFlingerItem (FlingerItemData flingerItemData, int index){

		gameSCene = GameScene.instance;
		this.flingerItemData = flingerItemData;
		this.index = index;
		
		
		
		// Labels are refilled on every call so the texts follow StringsConstants.
		newLabel.text = StringsConstants.new_with_exclamation;
		cardNewLabel.text = StringsConstants.new_with_exclamation;
		
		cardUnlockLabel.text = StringsConstants.unlock;
		cardUnlockedLabel.text = StringsConstants.unlocked;
		cardBuyLabel.text = StringsConstants.buy;
		cardUseLabel.text = StringsConstants.use;

		useLabel.text = StringsConstants.use;
		buyLabel.text = StringsConstants.buy;

		chestOpenLabel.text = StringsConstants.open;
		chestOpenWithCountLabel.text = StringsConstants.open;
		chestWatchLabel.text = StringsConstants.watch;
		chestBuyLabel.text = StringsConstants.buy;

		cardNurtureLabel.text = StringsConstants.nurture;
		cardSellLabel.text = StringsConstants.sell;

		packLabel.text = StringsConstants.pack;

		this.userData = DataManager.GetInstanse().userData;

		// Defaults that every branch builds on; each branch then hides the widgets it does not
		// need.
		this.priceImg.gameObject.SetActive(true);
		this.price.gameObject.SetActive(true);
		this.title.gameObject.SetActive(true);
		this.counterBg.gameObject.SetActive(false);

		// Only queues the picture; Update sends the request on the next frame, after
		// flingerItemData has been set above.
		this.InitImageLoad (flingerItemData);
		this.isAnimated.gameObject.SetActive (false);
		this.isInteractble.gameObject.SetActive (false);

		this.inventoryBtn.gameObject.SetActive(false);
		this.inventoryLabel.gameObject.SetActive(false);
		
		// Shop item view, built in layers: currency and price, then per-level and per-cage limits,
		// then the level lock, then the current-theme override, then the inventory override, then
		// the background-category override. Reordering these blocks changes which state wins.
		if(flingerItemData is ShopItemData){
			this.gender.gameObject.SetActive(false);
			this.cardsLimitContainer.SetActive(false);
			ShopItemData shopItemData = (ShopItemData)flingerItemData;

			if(shopItemData.IsAnimated)
				isAnimated.gameObject.SetActive(true);
			else
				isAnimated.gameObject.SetActive(false);
			if(shopItemData.IsInteraction)
				isInteractble.gameObject.SetActive(true);
			else
				isInteractble.gameObject.SetActive(false);

			RepositionBadgesGrid();

			this.title.text = shopItemData.Name;
			// Setting name on a component renames its GameObject, so the title object is named
			// after the item id.
			this.title.name = shopItemData.ItemId;

			if(shopItemData.IsSpecial){
				this.specialIcon.gameObject.SetActive(true);
			}else{
				this.specialIcon.gameObject.SetActive(false);
			}

			if(shopItemData.IsNew){
				this.newIcon.gameObject.SetActive(true);
				this.cardNewIcon.gameObject.SetActive(true);
				
				RepositionBadgesGrid();
			}else{
				this.newIcon.gameObject.SetActive(false);
				this.cardNewIcon.gameObject.SetActive(false);
				
				RepositionBadgesGrid();
			}

			if(shopItemData.UnderSale){
				this.salesContainer.SetActive(true);
				// Sale badge text, e.g. SalePercent 20 shows "20%".
				this.salesLabel.text = shopItemData.SalePercent + "%";
			}else{
				this.salesContainer.SetActive(false);
			}
			
			// Currency follows whichever price is nonzero: feather 0 and Price 50 shows the coin
			// icon and SalePrice; feather nonzero and Price 0 shows the feather icon; both zero
			// hides the buy button and shows current or free; both nonzero matches no branch and
			// keeps the defaults.
			if(shopItemData.BuyPriceFeather==0 && shopItemData.Price!=0){
				this.priceImg.spriteName = COIN_IMG;
				this.buyBtn.normalSprite = COIN_BTN_MODE;
				this.buyBtn.gameObject.SetActive(true);
				this.dynamicLabel.gameObject.SetActive(false);
				this.price.text = shopItemData.SalePrice + "";
				

			}else if(shopItemData.BuyPriceFeather!=0 && shopItemData.Price==0){
				this.priceImg.spriteName = FEATHER_IMG;
				this.buyBtn.normalSprite = FEATHER_BTN_MODE;
				this.buyBtn.gameObject.SetActive(true);
				this.dynamicLabel.gameObject.SetActive(false);
				this.price.text = shopItemData.SalePrice + "";
				

			}else if(shopItemData.BuyPriceFeather==0 && shopItemData.Price==0){
				this.buyBtn.gameObject.SetActive(false);	
				if(this.userData.currentTheme.Equals(shopItemData.ItemId)){
					this.price.text = StringsConstants.current;
				}else{
					this.price.text = StringsConstants.free;
				}
			}

			//check for limited items
			ItemLimitData itemLimit = shopItemData.GetITemLimitsByLevel(DataManager.GetInstanse().userData.level);
			int currentItemCount = DataManager.GetInstanse().GetUserCurCage().getItemCount(int.Parse(shopItemData.ItemId)); 
			
			if((itemLimit == null || itemLimit.maxCount > currentItemCount)
				&& (shopItemData.limitPerCage > currentItemCount || shopItemData.limitPerCage == -1)){
				this.buyBtn.normalSprite = "btn_blue";
				this.priceImg.alpha = 1f;
				this.price.alpha = 1f;
			}else {
				this.buyBtn.normalSprite = "btn_disabled";
				this.priceImg.alpha = 0.5f;
				this.price.alpha = 0.5f;
			}
			
			// The owned/limit label, e.g. "2/3", is shown only when a level limit exists and the
			// user has any item counts recorded.
			if(itemLimit!= null && DataManager.GetInstanse().userData.userItemsCount.Count > 0){
				this.cardsLimitContainer.SetActive(true);
				this.cardsLimitLabel.text = DataManager.GetInstanse().userData.userItemsCount[shopItemData.ItemId] + "/" + itemLimit.maxCount;
			}
			
			
			// Resets to the available look before the level check below decides whether to lock
			// the entry.
			this.image.color = this.white;
			this.unlockLayout.SetActive(false);
			this.buyLabel.gameObject.SetActive (true);
			this.title.color = this.titleBrown;
			this.bg.spriteName = CARD_COMMON;
			// Entries above the user's level get the locked look, except free items (Price 0)
			// viewed in the NEW category. E.g. item level 10, user level 8, category NEW and Price
			// 0 keeps the unlocked look.
			if(shopItemData.Level <= userData.level){
				this.buyBtn.gameObject.SetActive(true);
				this.dynamicLabel.gameObject.SetActive(false);
				this.title.gameObject.SetActive(true);
			}else{
				if(!this.shopDialog.curCategory.Equals(ShopDataManager.CATEGORY_NEW) || shopItemData.Price != 0){
					this.unlockLayout.SetActive(true);
					//set locked text color
					this.dynamicLabel.gameObject.SetActive(false);
					this.title.color = this.disabledSpecieColor;
					this.image.color = this.blackWhite;
					this.bg.spriteName = "cardItemDisabled";
					this.buyBtn.gameObject.SetActive(false);
					this.unlockLabel.text = StringsConstants.unlocks_at + " " + shopItemData.Level.ToString().ToUpper();
					this.buyLabel.gameObject.SetActive(false);
					this.price.text = StringsConstants.unlock;
					this.priceImg.gameObject.SetActive(false);
				}
				
			}
			
			// Runs after the lock block, so the theme that is currently applied always shows
			// "current" with no price, buy button or lock, whatever its level.
			ThemeData themeData = DataManager.GetInstanse().userData.cageData.getCurrentThemeByType(shopItemData.Type);
			if(themeData!=null && themeData.themeId.Equals(shopItemData.ItemId)){
				this.price.text = string.Empty;
				this.buyBtn.normalSprite = CURRENT_THEME_BTN;
				this.priceImg.gameObject.SetActive(false);
				this.buyLabel.gameObject.SetActive (false);
				this.dynamicLabel.text = StringsConstants.current;
				this.dynamicLabel.gameObject.SetActive(true);
				this.unlockLayout.SetActive(false);
				this.image.color = this.white;
				this.bg.spriteName = CARD_COMMON;
				this.buyBtn.gameObject.SetActive(false);
				
				
			}

			// Themes already in the inventory show the inventory button instead of buying,
			// overriding all the buy states set above.
			if (InventoryManager.GetInstance().CheckIsThemeExist(shopItemData)) {
				this.inventoryBtn.gameObject.SetActive(true);
				this.inventoryLabel.gameObject.SetActive(true);

				this.buyBtn.gameObject.SetActive(false);
				this.priceImg.gameObject.SetActive(false);
				this.buyLabel.gameObject.SetActive (false);
				this.dynamicLabel.gameObject.SetActive(false);
				unlockLayout.SetActive (false);
			}

			// Owned backgrounds switch to a use view with the plain item background and no price
			// or sale badge; other categories fill in the sell price and experience labels
			// instead.
			if(shopItemData.Category.Equals("background")){
				if(shopItemData.HasItem){
					this.priceImg.gameObject.SetActive(false);
					this.unlockLayout.SetActive(false);
					this.buyLabel.gameObject.SetActive(true);
					this.title.color = titleBrown;
					this.image.color = white;
					this.bg.spriteName = "flinger_item_bg";
					this.buyBtn.gameObject.SetActive(true);
					this.dynamicLabel.gameObject.SetActive(false);
					this.title.gameObject.SetActive(true);
					this.salesContainer.SetActive(false);
					this.useLabel.gameObject.SetActive(true);
					this.price.gameObject.SetActive(false);
					if(this.userData.currentTheme.Equals(shopItemData.ItemId)){
						this.price.text = StringsConstants.current;
					}
				}
			}else{
				this.sellsForLabel.text = shopItemData.SellPriceCoins + "";
				this.expLabel.text = shopItemData.BuyExp + "";
			}
		} else if(flingerItemData is ShopBirdData){
			rotateContainer.SetActive(false);
			cardContainer.SetActive(true);
			ShopBirdData shopBirdData = (ShopBirdData)flingerItemData;
			CreateStarView(shopBirdData,false);
			RepositionCardButtonsGrid();
			SetGeneImage(shopBirdData);
			this.dogSpecie.text = shopBirdData.specieName;
			SetCardDynamicBgColorByRarityId(shopBirdData);

			// Counts default to 0 when the user has no card or token record for this pet.
			int userCardCount = 0;
			if (userData.GetUserCardById(shopBirdData.cardId) != null) {
				userCardCount = userData.GetUserCardById(shopBirdData.cardId).count;
			}

			int userTokenCount = 0;
			if (userData.GetUserTokenById(shopBirdData.TokenId) != null) {
				userTokenCount = userData.GetUserTokenById(shopBirdData.TokenId).count;
			}
			this.gender.gameObject.SetActive(false);
			this.cardsLimitContainer.SetActive(true);
			// Card progress as owned/required, e.g. 3 owned of 10 needed shows "3/10", written to
			// both the limit label and the unlock button.
			this.cardsLimitLabel.text =  string.Empty+userCardCount+"/"+shopBirdData.CardCount;
			UnlockBtnLimitTxt.text = string.Empty+userCardCount+"/"+shopBirdData.CardCount;
			this.capacityValue.text = shopBirdData.Capacity + "";
			this.title.text = shopBirdData.Title;
			this.title.name = shopBirdData.birdId;
			this.cardName.text = shopBirdData.Title;
			this.expLabel.text = shopBirdData.BuyExp + "";

			if(shopBirdData.IsSpecial){
				this.specialIcon.gameObject.SetActive(true);
			}else{
				this.specialIcon.gameObject.SetActive(false);
			}

			if(shopBirdData.IsNew){
				this.newIcon.gameObject.SetActive(true);
				this.cardNewIcon.gameObject.SetActive(true);
				RepositionBadgesGrid();
			}else{
				this.newIcon.gameObject.SetActive(false);
				this.cardNewIcon.gameObject.SetActive(false);
				RepositionBadgesGrid();
			}
		
			
			if(shopBirdData.UnderSale){
				this.salesContainer.SetActive(true);
				this.salesLabel.text = shopBirdData.SalePercent + "%";
			}else{
				this.salesContainer.SetActive(false);
			}
		
			// Called twice in this branch (here and below); InitHeart clears each button's click
			// list first, so the handlers are not doubled.
			InitHeart(shopBirdData);
			// A pet counts as available once the user holds at least CardCount cards or has
			// already unlocked it, e.g. CardCount 10 with 12 cards shows the buy button and hides
			// the progress label.
			if(shopBirdData.CardCount <= userCardCount || userData.CheckIfPetIsUnlocked(shopBirdData.birdId)){			
				this.buyBtn.gameObject.SetActive(true);
				this.priceImg.gameObject.SetActive(false);
				this.buyLabel.gameObject.SetActive (false);
				cardsLimitContainer.gameObject.SetActive(false);
			} else {
				this.buyBtn.gameObject.SetActive(false);
				cardsLimitContainer.gameObject.SetActive(true);
				this.priceImg.gameObject.SetActive(true);
				this.buyLabel.gameObject.SetActive (true);
			}

			// Resets to the unlocked look; the locked look is applied later by the block that
			// repeats this availability test.
			this.sellsForLabel.text = shopBirdData.SellPriceCoins + "";
			this.title.color = this.titleBrown;
			this.unlockLayout.SetActive(false);
			this.buyLabel.gameObject.SetActive (true);
			this.BgLocked.gameObject.SetActive(false);
			this.cardName.text = shopBirdData.Title;
			this.image.color = this.white;
			this.bg.spriteName = "flinger_item_bg";
			
			InitHeart(shopBirdData);
			// Unlocked pets show tokens against BoneCount and the bone price on the card buy
			// button, and UpdateCardsLabel picks between the nurture, buy and sell buttons.
			if(userData.CheckIfPetIsUnlocked(shopBirdData.birdId))
			{
				this.price.text = userTokenCount+"/"+shopBirdData.BoneCount + StringsConstants.buy;
				cardBuyButton.gameObject.SetActive(true);
				cardBuyPrice.text = shopBirdData.BoneCount + "";
				UpdateCardsLabel(userCardCount, shopBirdData.birdId);
			} else {
				// Not yet unlocked: show the card count if any cards are held, otherwise the card
				// price.
				if (userCardCount > 0) {
					this.cardUseValue.text = userCardCount + "";
				}else {
					this.cardBuyPrice.text = shopBirdData.Price + "";
				}
				this.price.text = StringsConstants.buy;
				
				this.cardName.text = shopBirdData.Title;
			}
			// Same availability test as above; unavailable pets get the locked card look (grey
			// stars, disabled background, lock text) unless they are free items in the NEW
			// category.
			if(shopBirdData.CardCount <= userCardCount || userData.CheckIfPetIsUnlocked(shopBirdData.birdId)){
				this.title.gameObject.SetActive(true);
				
			}else{
				if(!this.shopDialog.curCategory.Equals(ShopDataManager.CATEGORY_NEW) || shopBirdData.Price != 0){
					this.unlockLayout.SetActive(true);
					this.BgLocked.gameObject.SetActive(true);
					this.cardName.text = shopBirdData.Title;
					this.cardName.color = this.CardNameDefaultColor;
					this.cardBuyButton.gameObject.SetActive(false);
					this.CardLeftToUnlockContainer.SetActive(true);	
					
					this.cardUseValueBg.gameObject.SetActive(false);
					this.cardNurtureButton.gameObject.SetActive(false);
					this.cardSellButton.gameObject.SetActive(false);
					CreateStarView(shopBirdData,true);
					SetCardDisabledBg(shopBirdData);
					this.title.color = this.disabledSpecieColor;
					this.image.color = this.blackWhite;
					this.bg.spriteName = "cardItemDisabled";
					this.buyBtn.gameObject.SetActive(false);
					this.CradLeftToUnlock.text = StringsConstants.locked;
					this.price.text = StringsConstants.unlock;
					this.priceImg.gameObject.SetActive(false);
					this.buyLabel.gameObject.SetActive (false);
					if(userData.CheckIfPetIsUnlocked(shopBirdData.birdId)){
						image.color =  Color.white;
						this.BgLocked.gameObject.SetActive(false);
						CardLeftToUnlockContainer.SetActive(false);
						CreateStarView(shopBirdData,false);
						SetCardDynamicBgColorByRarityId(shopBirdData);
						UpdateCardsLabel(DataManager.GetInstanse().userData.GetUserCardById(shopBirdData.cardId).count, shopBirdData.birdId);
					}
				}
			}
		}else if(flingerItemData is BirdData){
			// A pet the user already owns: a use button with no price, and the gender icon where
			// gender 0 shows female and any other value shows male.
			this.cardsLimitContainer.SetActive(false);
			BirdData birdData = (BirdData)flingerItemData;
			
			this.capacityValue.text = birdData.capacity + "";
			this.title.text = birdData.name;
			this.buyBtn.gameObject.SetActive(true);
			this.price.gameObject.SetActive(false);
			this.useLabel.gameObject.SetActive(true);
			this.specialIcon.gameObject.SetActive(false);
			this.newIcon.gameObject.SetActive(false);
			RepositionBadgesGrid();
			this.cardNewIcon.gameObject.SetActive(false);
			this.salesContainer.SetActive(false);
			this.priceImg.gameObject.SetActive(false);
			this.buyLabel.gameObject.SetActive(false);
			this.gender.gameObject.SetActive(true);
			
			if(birdData.gender==0){
				this.gender.spriteName="icon_female";
			} else {
				this.gender.spriteName="icon_male";
			}	
		} else if(flingerItemData is ItemData) {
			// An inventory item: the counter badge shows how many of this item id InventoryManager
			// holds.
			this.cardsLimitContainer.SetActive(false);
			ItemData itemData = (ItemData)flingerItemData;
			this.title.text = itemData.name;
			this.buyBtn.gameObject.SetActive(true);
			this.useLabel.gameObject.SetActive(true);
			this.price.gameObject.SetActive(false);
			this.specialIcon.gameObject.SetActive(false);
			this.newIcon.gameObject.SetActive(false);
			RepositionBadgesGrid();
			this.cardNewIcon.gameObject.SetActive(false);
			this.salesContainer.SetActive(false);
			this.priceImg.gameObject.SetActive(false);
			this.buyLabel.gameObject.SetActive(false);
			this.gender.gameObject.SetActive(false);
			this.counterBg.gameObject.SetActive(true);
			this.counterLabel.text = InventoryManager.GetInstance().getItemsCountByItemId(itemData.itemId) + "";
		} else if(flingerItemData is ThemeData) {
			// An owned theme: the count is looked up by its type; a type other than model, wall,
			// floor or ceiling leaves the counter at 0.
			this.cardsLimitContainer.SetActive(false);
			ThemeData itemData = (ThemeData)flingerItemData;
			this.title.text = itemData.name;
			this.buyBtn.gameObject.SetActive(true);
			this.useLabel.gameObject.SetActive(true);
			this.price.gameObject.SetActive(false);
			this.specialIcon.gameObject.SetActive(false);
			this.newIcon.gameObject.SetActive(false);
			RepositionBadgesGrid();
			this.cardNewIcon.gameObject.SetActive(false);
			this.salesContainer.SetActive(false);
			this.priceImg.gameObject.SetActive(false);
			this.buyLabel.gameObject.SetActive(false);
			this.gender.gameObject.SetActive(false);
			this.counterBg.gameObject.SetActive(true);
			int counter = 0;
			if(itemData.type.Equals("model")) {
				counter = manager.InventoryManager.GetInstance().getModelCountById(itemData.themeId);
			}else if(itemData.type.Equals("wall")){
				counter = manager.InventoryManager.GetInstance().getWallCountById(itemData.themeId);
			}else if(itemData.type.Equals("floor")){
				counter = manager.InventoryManager.GetInstance().getFloorCountById(itemData.themeId);
			}else if(itemData.type.Equals("ceiling")){
				counter = manager.InventoryManager.GetInstance().getCeilingCountById(itemData.themeId);
			}
			
			
			this.counterLabel.text = counter + "";
		}
		else if(flingerItemData is ChestData) {
			rotateContainer.SetActive(false);
			ChestData chestData= (ChestData)flingerItemData;
			this.chestNameLabel.text = chestData.name;
			this.chestContainer.SetActive(true);
			this.chestimage.gameObject.SetActive(true);
			this.image.gameObject.SetActive(false);	
			this.packNameLabel.text = chestData.name;
			if(!chestData.isOpened){
				this.buyBtn.gameObject.SetActive(false);
				chestData.flingerItem = this;
				
				if(chestData.type == ChestData.TYPE_WATCH){
					SetChestWatchMode(chestData);
				}else if(chestData.userChestId != -1) {
					SetChestOpenMode(chestData);
				}else if(chestData.userChestClaimId != -1) {
					SetChestAddMode(chestData);
				}else {
					SetChestBuyMode(chestData);
				}	
			} else {
				LockedChest(chestData);
			}
		}
	}

	
	
	/// <summary>
	/// Hides the chest action buttons and shows the time left until unlock, formatted by Util from
	/// seconds.
	/// </summary>
	public void LockedChest(ChestData chesdata)
	{
		this.chestBtn.gameObject.SetActive(false);
		this.chestOpenButton.gameObject.SetActive(false);
		this.chestOpenButtonWithCount.gameObject.SetActive(false);
		this.chestWatchButton.gameObject.SetActive(false);
		this.chestTimer.text = Util.convertTimeInSecondsToString (chesdata.remainingTimeTillUnlock);
		this.chestTimer.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Nurture starts hidden and sell shown. With cards, sell is enabled, the count is shown, and
	/// if the user owns no pet of this id the nurture button replaces the buy button; e.g. 2 cards
	/// and 0 pets shows nurture and "2". With no cards, only buy is shown and sell is disabled.
	/// </summary>
	public void UpdateCardsLabel(int userCardCount,string dogId){
		this.cardNurtureButton.gameObject.SetActive(false);
		this.cardSellButton.gameObject.SetActive(true);
		if(userCardCount > 0){
			if(DataManager.GetInstanse().GetDogsCountByID(dogId) == 0)
			{
				this.cardNurtureButton.gameObject.SetActive(true);
				this.cardBuyButton.gameObject.SetActive(false);
			}
			this.cardUseValueBg.gameObject.SetActive(true);
			this.cardUseValue.text = userCardCount + "";
			EnableSellBtn();
		}else{
			this.cardBuyButton.gameObject.SetActive(true);
			this.cardUseValueBg.gameObject.SetActive(false);
			this.cardNurtureButton.gameObject.SetActive(false);
			DisableSellBtn();
		}
		RepositionCardButtonsGrid();
	}
	public void RepositionCardButtonsGrid(){
	}

	/// <summary>
	/// Together with DisableSellBtn: isEnabled switches interaction, the shared sprite gives one
	/// look for every button state, and the label shadow colour matches that look.
	/// </summary>
	public void EnableSellBtn(){
		SetSellBtnView(sellBtnNormalName);

		cardSellButton.isEnabled = true;
		cardSellLabel.effectColor = sellBtnLabelShadowColor;
	}

	public void DisableSellBtn(){
		SetSellBtnView(btnDisabledName);
		
		cardSellButton.isEnabled = false;
		cardSellLabel.effectColor = disabledBtnLabelShadowColor;
	}
	
	/// <summary>
	/// Putting one sprite on all four states keeps hover and press from changing the button's look.
	/// </summary>
	public void SetSellBtnView(string btnName){
		cardSellButton.normalSprite = btnName;
		cardSellButton.hoverSprite = btnName;
		cardSellButton.pressedSprite = btnName;
		cardSellButton.disabledSprite = btnName;
	}
	

	public Color disabledBtnLabelShadowColor;
	public Color sellBtnLabelShadowColor;

	/// <summary>
	/// The heart sprite shows whether the pet is unlocked and owned. All four click lists are
	/// cleared before adding, so calling this again, as InitFlingerItem does, leaves one handler
	/// per button. The handlers capture the shopBirdData given here.
	/// </summary>
	public void InitHeart (ShopBirdData shopBirdData){
		if (shopBirdData.unlockedAndOwned) {
			heartBtnBg.spriteName="heartIcon";
		}else{
			heartBtnBg.spriteName="heartIconDisabled";

		}
		
		InitHeartModeView(shopBirdData.geneId,shopBirdData.unlockedAndOwned);
			
		cardBuyButton.onClick.Clear();
		cardNurtureButton.onClick.Clear ();
		cardSellButton.onClick.Clear();
		petInfoBtn.onClick.Clear ();
		
		EventDelegate.Add(cardBuyButton.onClick, () => {
			shopDialog.BuyCardForBone(this.gameObject.GetComponent<FlingerItem>());
		} );

		EventDelegate.Add (petInfoBtn.onClick, () => {
			manager.DialogManager.GetInstance().ShowAboutDogDialog(shopBirdData, false);
		} );
		
		EventDelegate.Add(cardNurtureButton.onClick, () => {
			manager.ShopDataManager.GetInstance().UseCreatureCard(shopBirdData);
		} );

		EventDelegate.Add (cardSellButton.onClick, () => {
			shopDialog.SellCard (this);
		});
	}

	private bool changedVisibility = false;
	
	/// <summary>
	/// With no pending claim (userChestClaimId -1), stacked chests in userChestCount get the
	/// counted button, which calls OpenChest; otherwise the plain button calls AddChest(chestData,
	/// 1, 1). Both handlers force dialog display and record the chest id and cell index on
	/// shopDialog before the call, and this cell as clickedFlingerItem after it. With a claim id
	/// set, no handler is added here; SetChestAddMode wires its own.
	/// </summary>
	public void SetChestOpenMode(ChestData chestData){
		ResetChestModeWidgets();
		chestData.currontMode = ChestManager.OPEN_MODE;
		chestData.flingerItem = this;
		this.notificationSign.gameObject.SetActive(true);

		this.chestTimer.gameObject.SetActive(false);

		chestOpenButton.gameObject.SetActive(true);

		chestOpenButton.onClick.Clear();

		if(chestData.userChestClaimId == -1){
				if(ChestManager.GetInstance().userChestCount.ContainsKey(chestData.id)){
					this.chestOpenCountLabel.text = ChestManager.GetInstance().userChestCount[chestData.id].count + "";
					this.chestOpenButton.gameObject.SetActive(false);
					this.chestOpenButtonWithCount.gameObject.SetActive(true);

					//Handles the case when there are stacked chests
					chestOpenButtonWithCount.onClick.Clear();
					EventDelegate.Add(chestOpenButtonWithCount.onClick,()=>{
						ChestManager.DIALOG_MODE = Dialog.MODE_TYPE_FORCE_SHOW;
						shopDialog.lastFlingerItemId = chestData.id + "";
						shopDialog.lastFlingerItemIndex = index;
						ChestManager.GetInstance().OpenChest(chestData);
						ChestManager.GetInstance().clickedFlingerItem = this;
					});

				}else{
					chestCountLabel.text = string.Empty;
					this.chestOpenButtonWithCount.gameObject.SetActive(false);
					this.chestOpenButton.gameObject.SetActive(true);

					chestOpenButton.onClick.Clear();
					EventDelegate.Add(chestOpenButton.onClick,()=>{
						ChestManager.DIALOG_MODE = Dialog.MODE_TYPE_FORCE_SHOW;
						shopDialog.lastFlingerItemId = chestData.id + "";
						shopDialog.lastFlingerItemIndex = index;
						ChestManager.GetInstance().AddChest(chestData, 1, 1);
						ChestManager.GetInstance().clickedFlingerItem = this;
					});
				}
			}
		}
	
	/// <summary>
	/// While the claim timer runs (remainingTime above 0) only the countdown is shown. Once it
	/// reaches 0 the open view is built and the open button calls AddFreeChest; the handler first
	/// hides the chest buttons so the button cannot be pressed again before the cell is refreshed.
	/// </summary>
	public void SetChestAddMode(ChestData chestData){
		ResetChestModeWidgets();
		chestData.currontMode = ChestManager.ADD_MODE;
		chestData.flingerItem = this;

		if(chestData.remainingTime > 0){
			this.notificationSign.gameObject.SetActive(false);
			this.chestTimer.text = Util.convertTimeInSecondsToString (chestData.remainingTime);
			this.chestBtn.gameObject.SetActive(false);
			this.chestTimer.gameObject.SetActive(true);
		} else {
			SetChestOpenMode(chestData);

			chestOpenButton.gameObject.SetActive(true);

			chestOpenButton.onClick.Clear();
			EventDelegate.Add(chestOpenButton.onClick,()=>{
				ChestManager.DIALOG_MODE = Dialog.MODE_TYPE_FORCE_SHOW;
				shopDialog.lastFlingerItemId = chestData.id + "";
				shopDialog.lastFlingerItemIndex = index;
				ResetChestModeWidgets();
				ChestManager.GetInstance().AddFreeChest(chestData, 1);
				ChestManager.GetInstance().clickedFlingerItem = this;
			});
		}
	}
	
	/// <summary>
	/// The buy button first closes an open possible-content dialog, then asks for confirmation with
	/// the price placed in the message. Confirm forces dialog display, records this cell, calls
	/// BuyChest, clears the shop list's scale tween and hides the alert; cancel only hides the
	/// alert. The currency icon is feather for CURRENCY_DIMOND and coin for anything else.
	/// </summary>
	public void SetChestBuyMode(ChestData chestData){
		ResetChestModeWidgets();
		chestData.currontMode = ChestManager.BUY_MODE;
		chestLabel.text = StringsConstants.buy;
		chestCountLabel.text = string.Empty;
		chestData.flingerItem = this;
		chestBuyButton.onClick.Clear();
		chestBuyPriceLabel.text = chestData.price.ToString();
		
		this.chestBuyButton.gameObject.SetActive(true);

		this.possibleInfoButton.gameObject.SetActive(true);
		InitPackInfoClick();
		this.chestTimer.gameObject.SetActive(false);

		EventDelegate.Add(chestBuyButton.onClick, () => {
			if(gameSCene.possibleContentDialog != null && gameSCene.possibleContentDialog.IsOpen) {
				gameSCene.possibleContentDialog.Hide();
			}
				
			manager.DialogManager.GetInstance().ShowAlertDialog(null, string.Format(StringsConstants.buy_pack_message, chestData.price), StringsConstants.buy, StringsConstants.cancel, false, new EventDelegate.Callback(() =>{
				ChestManager.DIALOG_MODE = Dialog.MODE_TYPE_FORCE_SHOW;
				ChestManager.GetInstance().clickedFlingerItem = this;
				ChestManager.GetInstance().BuyChest(chestData);
				if (gameSCene != null) {
					gameSCene.ShopDialogScript.ClearFlingerListScaleTween();
				}
				HidePackBuyAlertDialog ();
			}), () => {
				HidePackBuyAlertDialog ();
			}, null, false);
			
		});

		if(chestData.priceCurrency.Equals(ChestData.CURRENCY_DIMOND)){
			this.chestBuyCurrencySprite.spriteName="feather";			
		}else{
			this.chestBuyCurrencySprite.spriteName="coin";
		}
	}
	
	/// <summary>
	/// Watching sets AppPaused.ignoreHomeMode before the ad opens. The chest is granted through
	/// BuyChest only in the ad's completion callback; with no ad available a toast is shown and
	/// nothing is granted.
	/// </summary>
	public void SetChestWatchMode(ChestData chestData){
		ResetChestModeWidgets();
		chestData.currontMode = ChestManager.WATCH_MODE;
		chestLabel.text = StringsConstants.watch;
		chestCountLabel.text = string.Empty;
		chestData.flingerItem = this;
		chestWatchButton.onClick.Clear();
		
		this.chestWatchButton.gameObject.SetActive(true);
		this.chestTimer.gameObject.SetActive(false);

		EventDelegate.Add(chestWatchButton.onClick,()=>{
			if(gameSCene.possibleContentDialog != null && gameSCene.possibleContentDialog.IsOpen) {
				gameSCene.possibleContentDialog.Hide();
			}
			AppPaused.ignoreHomeMode = true;

			if (AdvertManager.GetInstance().AdExists()) {
				AdvertManager.GetInstance().ShowAd(()=>{
					ChestManager.DIALOG_MODE = Dialog.MODE_TYPE_FORCE_SHOW;
					ChestManager.GetInstance().clickedFlingerItem = this;
					ChestManager.GetInstance().BuyChest(chestData);
				});
			} else {
				Util.ShowToastMassage(StringsConstants.no_video_available, Color.white, UtilConstants.TOAST_TIME);
			}
		});
	}

	/// <summary>
	/// Shared by the confirm and cancel paths of the buy alert.
	/// </summary>
	public void HidePackBuyAlertDialog () {
		DialogManager.GetInstance().HideAlertDialog ();
	}
	
	/// <summary>
	/// Every chest mode setter calls this first and then shows only its own button; the timer and
	/// notification sign are left for the caller to set.
	/// </summary>
	public void ResetChestModeWidgets(){
		chestOpenButton.gameObject.SetActive(false);
		chestOpenButtonWithCount.gameObject.SetActive(false);
		chestBuyButton.gameObject.SetActive(false);
		this.chestWatchButton.gameObject.SetActive(false);
		this.possibleInfoButton.gameObject.SetActive(false);
	}
	
	#endregion


	#region PIC CREATURE FOR SHARE
	public void CreatePetForPic(BirdData birdData){
		if(birdData.age != BirdData.egg){
			GameObject picDog = null;
			DogAI picDogAI;
			loader.BirdXmlLoader birdXmlLoader = new loader.BirdXmlLoader ();
			IList<BirdData> birdDataList = null;
			TextureAtlas atlasPacker = null;
			IList<AtlasRegion> atlasRegionList = null;


			birdDataList = DataManager.GetInstanse().userData.cageData.birdDataList;

			picDog = new GameObject("PetForPic");
			picDog.layer = LayerMask.NameToLayer("PicLayer");

			picDogAI = picDog.AddComponent<DogAI>();
			string	birdPackPath = DataManager.GetInstanse().birdPackPath + "/" + birdData.specie;
			
			DogAI dogAI = picDogAI.gameObject.GetComponent<DogAI>(); 
		}
	}

	/// <summary>
	/// If the file at picPath exists, loads it into DataLoader's cache on first use and then shows
	/// the cached texture on image.
	/// </summary>
	public void PictureLoadSuccess(){
		if(File.Exists(picPath)){
			
			if(!loader.DataLoader.getInstance().textures.ContainsKey(picPath)){
				loader.DataLoader.getInstance().LoadTexture(picPath);
			}
			
			this.image.mainTexture = loader.DataLoader.getInstance().textures[picPath] as Texture;
		}
	}
	#endregion
	
	#region UNITY_OVERRIDES
	/// <summary>
	/// Badge captions are set once at start, since InitFlingerItem does not touch them.
	/// </summary>
	void Start () {
		this.animatedLabel.text = StringsConstants.animated;
		this.intractbleLabel.text = StringsConstants.interactble;
	}
	
	
	/// <summary>
	/// Polled each frame: sends at most one request for each InitImageLoad call, and only once data
	/// has been set, with ImgDownloadComplete as the callback.
	/// </summary>
	void Update () {
		if(this.downloadImage && this.flingerItemData != null){
			AssetManager.GetInstance().LoadImage(this.flingerItemData.Url,this.flingerItemData.Path,this.ImgDownloadComplete);
			this.downloadImage = false;
		}
	}
	#endregion
}
