/*
 * Runs the in-game shop dialog, which has two panels: a menu of category buttons, and a content
 * panel that lists one category's entries in a horizontally scrolling, recycled list. Button and
 * toggle handlers set curCategory and call ShowShopView. ShowShopView clears the list, fetches
 * that category's entries from ShopDataManager, rebuilds the UIWrapContent through InitShopView
 * and CreateShopItems, and updates the title, sub-tab rows and capacity badge. As the list
 * scrolls, UIWrapContent calls OnInitializeItem to bind data to each pooled FlingerItem and route
 * its clicks to InitFlingerClick, which branches on the data type into buying, setting, selling or
 * moving. The scroll-to-goal helpers share currentGoalItemId and moveToSpecifiedFlinger, and retry
 * through Invoke until the target card is bound.
 */
using System;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using util;
using System.Collections;
using manager;
using data;

/// <summary>
/// Derives from Dialog, which supplies the Show, Hide, Update, IsOpen, gameScene and dialogModes
/// used here. Hide is overridden so that every close resets the shop to its menu state.
/// </summary>
public class ShopDialog : Dialog
{
		/// <summary>
		/// Tells which of the two panels is active: the category menu, or the item list of one
		/// category.
		/// </summary>
		public enum ShopMode
		{
				menu = 0,
				content = 1
		}

		/// <summary>
		/// Key of the category on screen, or empty while the menu shows. Handlers compare it with
		/// ShopDataManager constants, some with Equals and some with Contains, so the two kinds of
		/// match can disagree for keys that contain one another.
		/// </summary>
		public string curCategory = string.Empty;
		private IList<GameObject> itemsPool = new List<GameObject> ();
		private IList<GameObject> pagingDots = new List<GameObject> ();
		private bool firstTime = true;
		private int poolSize = 10;
		private int newTabDefaultCheckedLevel = 5;
		private int dotMaxCount = 20;
		private int defaultItemsPerDot = 10;

		private bool skipItemIsInvisibleCall = true;

		/// <summary>
		/// Tints for the tab backgrounds painted in Start and for rightDynamicSprite, which every
		/// toggle style method recolours when its tab is chosen.
		/// </summary>
		private Color redColor = new Color32 (242, 108, 79, 255);
		private Color pinkColor = new Color32 (244, 154, 193, 255);
		private Color purpleColor = new Color32 (189, 140, 191, 255);
		private Color coralColor = new Color32 (122, 204, 200, 255);
		private Color saladColor = new Color32 (196, 223, 155, 255);
		private Color yellowColor = new Color32 (255, 245, 104, 255);
		private Color orangeColor = new Color32 (253, 198, 137, 255);
		private Color brownColor = new Color32 (111, 138, 167, 255);
		/// <summary>
		/// Tints for the dog sub-tabs. Start and the dog style methods each decide which of these
		/// goes to which tab.
		/// </summary>
		private Color dogAllColor = new Color32 (16, 180, 173, 255);
		private Color dogToyColor = new Color32 (255, 131, 201, 255);
		private Color dogTerrierColor = new Color32 (231, 70, 63, 255);
		private Color dogHoundColor = new Color32 (92, 143, 200, 255);
		private Color dogHerdingColor = new Color32 (149, 180, 0, 255);
		private Color dogMoloserColor = new Color32 (165, 47, 255, 255);

		/// <summary>
		/// When a list has exactly this many entries, CreateShopItems creates one pooled child per
		/// entry instead of prefabItemsCount.
		/// </summary>
		private int shopVisibleItems = 5;
		/// <summary>
		/// Width in pixels of one list cell. It is both the UIWrapContent item size and the step
		/// the scroll helpers use to move toward a given index.
		/// </summary>
		private int cellItemWidth = 290;
		/// <summary>
		/// Number of FlingerItem children created for lists longer than four entries. UIWrapContent
		/// recycles them across the whole list as it scrolls.
		/// </summary>
		private int prefabItemsCount = 6;
		/// <summary>
		/// The scroll helpers treat indices 0 to prefabItemsCountNew - 1 (0 to 3 here) as visible
		/// without scrolling, and only move the panel for later indices.
		/// </summary>
		private int prefabItemsCountNew = 4;

		/// <summary>
		/// Each FlingerItem bound by OnInitializeItem since the last CreateShopItems. A recycled
		/// child is appended again on every rebind, so one child can appear several times, and its
		/// data is whatever it was bound to last.
		/// </summary>
		public IList<FlingerItem> flingerItemList = new List<FlingerItem> ();

		/// <summary>
		/// Id of the dog, shop item or chest that the scroll helpers look for in dataList. It must
		/// be set before their delayed calls fire.
		/// </summary>
		public string currentGoalItemId = string.Empty;
		public string lastFlingerItemId = string.Empty;

		private int scrollDragOffset = 260;

		/// <summary>
		/// Raised by the GetFlinger*ById lookups when they find a bound card showing the target
		/// entry. The scroll helpers read it to choose between pulsing that card and retrying. Hide
		/// resets it to true.
		/// </summary>
		private bool moveToSpecifiedFlinger = true;

		public ShopMode CurrentMode { get; set; }

		public UILabel featuredLabel;
		public UILabel dogsLabel;
		public UILabel accessoriesLabel;
		public UILabel decorLabel;
		public UILabel roomLabel;
		public UILabel inventoryLabel;
		public UILabel chestsLabel;
		public UILabel searchLabel;
		public UILabel searchButtonLabel;
		public UILabel backLabel;
		public UILabel emptyItemsLabel;
		public UILabel goToShopLabel;
		public UILabel curCategoryLabel;
		public UISprite curCategoryBg;
		public UILabel capacity;
		public UISprite capacityBg;

		public UIButton newButton;
		public UIButton birdButton;
		public UIButton decorButton;
		public UIButton accessoriesButton;
		public UIButton themeButton;
		public UIButton inventory;
		public UIButton searchBtn;
		public UIButton cashBtn;

		public GameObject shopMenuPanel;
		public GameObject shopContentPanel;
		public UIPanel shopDraggablePanel;
		public UIPanel shopPanel;

		public UIScrollView scrollPanel;
		public GameObject dotsGridView;
		public GameObject flingerItemPrefab;
		public GameObject flingerContainer;
		public GameObject pagingDotPrefab;
		public GameObject uiGrid;
		private FlingerItem flingerItem;
		/// <summary>
		/// Inventory card last clicked in InitFlingerClick. The Remove* methods read its data and
		/// update it in place.
		/// </summary>
		private FlingerItem currentInventoryItem;
		private FlingerItem currentChestFlingerItem;

		public UIButton closeBtn;

		/// <summary>
		/// Entries of the list on screen, indexed by the realIndex that UIWrapContent passes to
		/// OnInitializeItem. InitShopView replaces it on every rebuild.
		/// </summary>
		private IList<FlingerItemData> dataList;
		private UserData userData;
		private DotItem dotItem;
		private int itemsPerDot;
		private int dotCount;
		private int curItemsStartIndex;
		/// <summary>
		/// Container for the pooled cards. It carries the UIWrapContent that ShowShopView destroys
		/// and CreateShopItems adds again.
		/// </summary>
		public GameObject WrapContentGO;

		public UIButton shopPanelCoinButton;
		public UIButton shopPanelFeatherButton;
		public UIButton shopPanelBoneButton;

		public UIButton inventoryBirdsBtn;
		public UIButton inventoryItemsBtn;

		public UILabel shopPanelCoinLabel;
		public UILabel shopPanelFeatherLabel;
		public UILabel shopPanelBoneLabel;

		public UISprite featuredIcon;
		public UILabel featuredIconLabel;

		public UIToggle birdToggle;
		public UIToggle itemToggle;

		public UIButton goToShopBtn;
		public UISprite emptyItemBg;

		public GameObject themebuttonsContainer;
		public UIToggle themeFloorBtn;
		public UIToggle themeWallBtn;
		public UIToggle themeRoofBtn;
		public UIToggle themeModelBtn;

		public GameObject inventoryButtonsContainer;
		public UIToggle inventoryFloorBtn;
		public UIToggle inventoryWallBtn;
		public UIToggle inventoryRoofBtn;
		public UIToggle inventoryModelBtn;

		public GameObject DecorButtonsContainer;
		public UIToggle decorFloorBtn;
		public UIToggle decorWallBtn;
		public UIToggle decorCarpetBtn;
		public UIToggle decorSofaBtn;
		public UIToggle decorArmchairBtn;
		public UIToggle decorLampBtn;
		public UIToggle decorBedBtn;
		public UIToggle decorShelfBtn;
		public UIToggle decorPictureBtn;
		public UIToggle decorTableBtn;
		public UIToggle decorMiscBtn;

		public GameObject DogButtonsContainer;
		public UIToggle dogAllBtn;
		public UIToggle dogSportingBtn;
		public UIToggle dogHerdingBtn;
		public UIToggle dogHoundBtn;
		public UIToggle dogTerriersBtn;
		public UIToggle dogWorkingBtn;
		public UIToggle dogToyBtn;
		public UIToggle dogNonSportingBtn;

		public GameObject searchContainer;
		public UIButton searchItemBtn;
		public UIInput searchInput;

		public UILabel inventoryItemsLabelSelected;
		public UILabel inventoryPetsLabelSelected;
		public UILabel inventoryFloorLabelSelected;
		public UILabel inventoryWallLabelSelected;
		public UILabel inventoryRoofLabelSelected;
		public UILabel inventoryModelLabelSelected;

		public UISprite inventoryPetsSelectedImg;
		public UISprite inventoryItemsSelectedImg;
		public UISprite inventoryFloorSelectedImg;
		public UISprite inventoryWallSelectedImg;
		public UISprite inventoryRoofSelectedImg;
		public UISprite inventoryModelSelectedImg;

		public UISprite inventoryRoofSelectedImgMini;
		public UISprite inventoryWallSelectedImgMini;
		public UISprite inventoryFloorSelectedImgMini;
		public UISprite inventoryModelSelectedImgMini;
		public UISprite inventoryItemsSelectedImgMini;
		public UISprite inventoryPetsSelectedImgMini;

		public UILabel themeFloorLabelSelected;
		public UILabel themeWallLabelSelected;
		public UILabel themeRoofLabelSelected;
		public UILabel themeModelLabelSelected;

		public UISprite themeFloorSelectedImg;
		public UISprite themeFloorSelectedImgMini;
		public UISprite themeWallSelectedImg;
		public UISprite themeWallSelectedImgMini;
		public UISprite themeRoofSelectedImg;
		public UISprite themeRoofSelectedImgMini;
		public UISprite themeModelSelectedImg;
		public UISprite themeModelSelectedImgMini;

		public UILabel decorFloorSelected;
		public UILabel decorWallSelected;

		public UISprite decorFloorSelectedImg;
		public UISprite decorFloorSelectedImgMini;
		public UISprite decorWallSelectedImg;
		public UISprite decorWallSelectedImgMini;
		public UISprite decorCarpetSelectedImg;
		public UISprite decorCarpetSelectedImgMini;
		public UISprite decorSofaSelectedImg;
		public UISprite decorSofaSelectedImgMini;
		public UISprite decorArmchairSelectedImg;
		public UISprite decorArmchairSelectedImgMini;
		public UISprite decorLampSelectedImg;
		public UISprite decorLampSelectedImgMini;
		public UISprite decorBedSelectedImg;
		public UISprite decorBedSelectedImgMini;
		public UISprite decorShelfSelectedImg;
		public UISprite decorShelfSelectedImgMini;
		public UISprite decorPictureSelectedImg;
		public UISprite decorPictureSelectedImgMini;
		public UISprite decorTableSelectedImg;
		public UISprite decorTableSelectedImgMini;
		public UISprite decorMiscSelectedImg;
		public UISprite decorMiscSelectedImgMini;

		public UISprite dogAllSelectedImg;
		public UISprite dogAllSelectedImgMini;
		public UISprite dogSportingSelectedImg;
		public UISprite dogSportingSelectedImgMini;
		public UISprite dogHerdingBigImage;
		public UISprite dogHerdingSmallImage;
		public UISprite dogHoundsSelectedImg;
		public UISprite dogHoundsSelectedImgMini;
		public UISprite dogTerriersSelectedImg;
		public UISprite dogTerriersSelectedImgMini;
		public UISprite dogWorkingSelectedImg;
		public UISprite dogWorkingSelectedImgMini;
		public UISprite dogToySelectedImg;
		public UISprite dogToySelectedImgMini;
		public UISprite dogNonSportingSelectedImg;
		public UISprite dogNonSportingSelectedImgMini;

		public UISprite inventoryFloorBg;
		public UISprite inventoryFloorBgChecked;
		public UISprite inventoryWallBg;
		public UISprite inventoryWallBgChecked;
		public UISprite inventoryRoofBg;
		public UISprite inventoryRoofBgChecked;
		public UISprite inventoryModelBg;
		public UISprite inventoryModelBgChecked;
		public UISprite inventoryItemBg;
		public UISprite inventoryItemBgChecked;
		public UISprite inventoryBirdBg;
		public UISprite inventoryBirdBgChecked;

		public UISprite themeFloorBg;
		public UISprite themeFloorBgChecked;
		public UISprite themeWallBg;
		public UISprite themeWallBgChecked;
		public UISprite themeRoofBg;
		public UISprite themeRoofBgChecked;
		public UISprite themeModelBg;
		public UISprite themeModelBgChecked;

		public UISprite decorFloorBg;
		public UISprite decorFloorBgChecked;
		public UISprite decorWallBg;
		public UISprite decorWallBgChecked;
		public UISprite decorCarpetBg;
		public UISprite decorCarpetBgChecked;
		public UISprite decorSofaBg;
		public UISprite decorSofaBgChecked;
		public UISprite decorArmchairBg;
		public UISprite decorArmchairBgChecked;
		public UISprite decorLampBg;
		public UISprite decorLampBgChecked;
		public UISprite decorBedBg;
		public UISprite decorBedBgChecked;
		public UISprite decorShelfBg;
		public UISprite decorShelfBgChecked;
		public UISprite decorPictureBg;
		public UISprite decorPictureBgChecked;
		public UISprite decorTableBg;
		public UISprite decorTableBgChecked;
		public UISprite decorMiscBg;
		public UISprite decorMiscBgChecked;

		public UISprite dogAllBg;
		public UISprite dogAllBgChecked;
		public UISprite dogSportingBg;
		public UISprite dogSportingBgChecked;
		public UISprite dogHerdingBg;
		public UISprite dogHerdingBgChecked;
		public UISprite dogHoundsBg;
		public UISprite dogHoundsBgChecked;
		public UISprite dogTerriersBg;
		public UISprite dogTerriersBgChecked;
		public UISprite dogWorkingBg;
		public UISprite dogWorkingBgChecked;
		public UISprite dogToyBg;
		public UISprite dogToyBgChecked;
		public UISprite dogNonSportingBg;
		public UISprite dogNonSportingBgChecked;

		/// <summary>
		/// Side strip whose tint every toggle style method sets. Its visibility follows the current
		/// category.
		/// </summary>
		public UISprite rightDynamicSprite;

		public UILabel shopTitle;

		/// <summary>
		/// Read only by RefreshShopAndRestoreScrollPosition, which acts when it is above
		/// prefabItemsCount - 1.
		/// </summary>
		public int lastFlingerItemIndex;

		public UIButton clearSearchBtn;

		/// <summary>
		/// Object pulsed with its TweenScale after a bone purchase reaches the next level's card
		/// count. BuyCardForBone closes the shop when it does so, and Hide drops the reference.
		/// </summary>
		public GameObject comeToGameObject;

		/// <summary>
		/// Wires every button and field once and paints the tab backgrounds. gameScene and userData
		/// are cached here, so methods that read them, such as InitFlingerClick, need Start to have
		/// run first.
		/// </summary>
		void Start ()
		{
				CurrentMode = ShopMode.menu;
				this.gameScene = GameScene.instance;
				userData = DataManager.GetInstanse ().userData;

				// Featured tab lists the CATEGORY_NEW entries and hides the side strip, since that
				// tab has no sub-tabs.
				EventDelegate.Add (newButton.onClick, () =>  {
						curCategory = ShopDataManager.CATEGORY_NEW;
						ShowShopView (ShopDataManager.CATEGORY_NEW);
						this.rightDynamicSprite.gameObject.SetActive (false);
				});

				// Dogs tab. The marking call on ShopDataManager runs before ShowShopView so the
				// fetched list reflects which dogs are unlocked and owned. The All sub-tab is then
				// checked and styled, which also swaps in the bone currency button.
				EventDelegate.Add (birdButton.onClick, () =>
				{
						curCategory = ShopDataManager.CATEGORY_ALL_BIRDS;
						ShopDataManager.GetInstance ().markShopCreaturesIfUnlockedAndOwned ();
						ShowShopView (ShopDataManager.CATEGORY_ALL_BIRDS);
						this.dogAllBtn.value = true;
						this.SetDogAllToggleStyle ();
						this.rightDynamicSprite.gameObject.SetActive (true);
				});
				// Decor tab sets curCategory to the decoration group, but the list it opens is the
				// sofa sub-category, with the sofa toggle checked to match.
				EventDelegate.Add (decorButton.onClick, () =>
				{
						curCategory = ShopDataManager.CATEGORY_DECORATION;
						ShowShopView (ShopDataManager.CATEGORY_DECOR_SOFA);
						this.decorSofaBtn.value = true;
						this.SetDecorSofaToggleStyle ();
						this.rightDynamicSprite.gameObject.SetActive (true);
				});
				// Inventory tab opens the items sub-list. OpenInventory sets curCategory itself.
				EventDelegate.Add (inventory.onClick, () =>
				{
						OpenInventory (ShopDataManager.INVENTORY_ITEMS);
				});
				// Theme tab opens on the floor sub-category. The floor style method also shows the
				// coin button.
				EventDelegate.Add (themeButton.onClick, () =>
				{
						curCategory = ShopDataManager.CATEGORY_THEME_FLOOR;
						ShowShopView (ShopDataManager.CATEGORY_THEME_FLOOR);
						this.themeFloorBtn.value = true;
						this.SetThemeFloorToggleStyle ();
						this.rightDynamicSprite.gameObject.SetActive (true);
				});
				EventDelegate.Add (accessoriesButton.onClick, () =>
				{
						curCategory = ShopDataManager.CATEGORY_ACCESSORIS;
						ShowShopView (ShopDataManager.CATEGORY_ACCESSORIS);
						this.rightDynamicSprite.gameObject.SetActive (false);
						ShowCoinButton ();
				});
				// Search tab opens CATEGORY_SEARCH. ShowShopView shows the search box and hides
				// the category banner only for that exact key.
				EventDelegate.Add (searchBtn.onClick, () =>
				{
						curCategory = ShopDataManager.CATEGORY_SEARCH;
						ShowShopView (ShopDataManager.CATEGORY_SEARCH);
						this.rightDynamicSprite.gameObject.SetActive (false);
						ShowCoinButton ();
				});
				// Packs tab opens the chest list and shows coins.
				EventDelegate.Add (cashBtn.onClick, () =>
				{
						ShowChestView ();
						ShowCoinButton ();
				});
				// Fires on every edit of the search field, so the clear button shows only while
				// the field holds text.
				EventDelegate.Add (searchInput.onChange, () =>
				{
						CheckForSearchInput ();
				});
				featuredIconLabel.text = StringsConstants.exclamation_sign;

				// Each background and its checked variant get the same tint, so a tab keeps its
				// colour whether or not it is selected.
				inventoryFloorBg.color = redColor;
				inventoryFloorBgChecked.color = redColor;
				inventoryWallBg.color = pinkColor;
				inventoryWallBgChecked.color = pinkColor;
				inventoryRoofBg.color = purpleColor;
				inventoryRoofBgChecked.color = purpleColor;
				inventoryModelBg.color = coralColor;
				inventoryModelBgChecked.color = coralColor;
				inventoryItemBg.color = saladColor;
				inventoryItemBgChecked.color = saladColor;
				inventoryBirdBg.color = yellowColor;
				inventoryBirdBgChecked.color = yellowColor;

				themeFloorBg.color = redColor;
				themeFloorBgChecked.color = redColor;
				themeWallBg.color = pinkColor;
				themeWallBgChecked.color = pinkColor;
				themeRoofBg.color = purpleColor;
				themeRoofBgChecked.color = purpleColor;
				themeModelBg.color = coralColor;
				themeModelBgChecked.color = coralColor;

				decorCarpetBg.color = redColor;
				decorCarpetBgChecked.color = redColor;
				decorSofaBg.color = pinkColor;
				decorSofaBgChecked.color = pinkColor;
				decorArmchairBg.color = purpleColor;
				decorArmchairBgChecked.color = purpleColor;
				decorLampBg.color = coralColor;
				decorLampBgChecked.color = coralColor;
				decorBedBg.color = saladColor;
				decorBedBgChecked.color = saladColor;
				decorShelfBg.color = yellowColor;
				decorShelfBgChecked.color = yellowColor;
				decorPictureBg.color = orangeColor;
				decorPictureBgChecked.color = orangeColor;
				decorTableBg.color = brownColor;
				decorTableBgChecked.color = brownColor;
				decorMiscBg.color = brownColor;
				decorMiscBgChecked.color = brownColor;

				// Dog tab tints are set here. The side-strip colour for each dog tab is chosen
				// separately in the dog style methods.
				dogAllBg.color = dogAllColor;
				dogAllBgChecked.color = dogAllColor;
				dogSportingBg.color = redColor;
				dogSportingBgChecked.color = redColor;
				dogHerdingBg.color = dogMoloserColor;
				dogHerdingBgChecked.color = dogMoloserColor;
				dogHoundsBg.color = dogHoundColor;
				dogHoundsBgChecked.color = dogHoundColor;
				dogTerriersBg.color = dogTerrierColor;
				dogTerriersBgChecked.color = dogTerrierColor;
				dogWorkingBg.color = dogHerdingColor;
				dogWorkingBgChecked.color = dogHerdingColor;
				dogToyBg.color = dogToyColor;
				dogToyBgChecked.color = dogToyColor;
				dogNonSportingBg.color = orangeColor;
				dogNonSportingBgChecked.color = orangeColor;

				// Search button rebuilds the list from the name query without going through
				// ShowShopView, so curCategory, the title and the sub-tab rows stay as they were.
				// The old results are cleared before the new list replaces them.
				EventDelegate.Add (searchItemBtn.onClick, () => {
						ClearShopView ();
						ShopDataManager.GetInstance ().searchRusults.Clear ();
						ShopDataManager.GetInstance ().searchRusults = ShopDataManager.GetInstance ().getSearchListByname (searchInput.value);
						InitShopView (ShopDataManager.GetInstance ().searchRusults);
						shopDraggablePanel.Refresh ();
				});

				// Clear button runs the same query with an empty string, so the list becomes
				// whatever getSearchListByname returns for no text. It then blanks the input and
				// the search label.
				EventDelegate.Add (clearSearchBtn.onClick, () => {
						ClearShopView ();
						ShopDataManager.GetInstance ().searchRusults.Clear ();
						ShopDataManager.GetInstance ().searchRusults = ShopDataManager.GetInstance ().getSearchListByname (string.Empty);
						InitShopView (ShopDataManager.GetInstance ().searchRusults);
						shopDraggablePanel.Refresh ();
						searchLabel.text = string.Empty;
						searchInput.value = string.Empty;
				});

				// Starting a drag closes any open possible-rewards popup, so it does not stay over
				// cards that are moving.
				scrollPanel.onDragStarted = () => {
						HidePossibleRewardsDialogIfExists();
				};

				// curCategory starts empty, so this shows the dog sub-tabs only if a dog category
				// was assigned before Start ran.
				if (curCategory.Contains(ShopDataManager.CATEGORY_BIRDS))
					{
							ShowDogButtonsContainer ();
					}

				// Tapping the coin counter only shows the out-of-coins toast. It does nothing when
				// payments are disabled in config.
				EventDelegate.Add (this.shopPanelCoinButton.onClick, () => {
						if (!DataManager.GetInstanse ().userData.configData.disablePayment) {
								Util.ShowToastMassage (StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
						}
				});

				// Tapping the feather counter opens the feather purchase dialog, unless payments
				// are disabled.
				EventDelegate.Add (this.shopPanelFeatherButton.onClick, () => {
						if (!DataManager.GetInstanse ().userData.configData.disablePayment) {
								DialogManager.GetInstance ().ShowBuyFeatherDialog ();
						}
				});
		}

		/// <summary>
		/// Unchecks every dog sub-tab. An NGUI UIToggle in a group ignores value = false unless
		/// optionCanBeNone is set, so each flag is raised before its toggle is cleared.
		/// </summary>
		public void EnableStateOfNone ()
		{
				dogAllBtn.optionCanBeNone = true;
				dogAllBtn.value = false;
				dogSportingBtn.optionCanBeNone = true;
				dogSportingBtn.value = false;
				dogHerdingBtn.optionCanBeNone = true;
				dogHerdingBtn.value = false;
				dogHoundBtn.optionCanBeNone = true;
				dogHoundBtn.value = false;
				dogTerriersBtn.optionCanBeNone = true;
				dogTerriersBtn.value = false;
				dogWorkingBtn.optionCanBeNone = true;
				dogWorkingBtn.value = false;
				dogToyBtn.optionCanBeNone = true;
				dogToyBtn.value = false;
				dogNonSportingBtn.optionCanBeNone = true;
				dogNonSportingBtn.value = false;
		}

		/// <summary>
		/// Leaves all dog sub-tabs unchecked by reusing EnableStateOfNone, then lowers
		/// optionCanBeNone again. Once the user picks a tab, the group cannot be emptied by
		/// tapping. Hide calls this so the dog tabs reopen blank.
		/// </summary>
		public void DisableStateOfNone ()
		{
				EnableStateOfNone ();

				dogAllBtn.optionCanBeNone = false;
				dogSportingBtn.optionCanBeNone = false;
				dogHerdingBtn.optionCanBeNone = false;
				dogHoundBtn.optionCanBeNone = false;
				dogTerriersBtn.optionCanBeNone = false;
				dogWorkingBtn.optionCanBeNone = false;
				dogToyBtn.optionCanBeNone = false;
				dogNonSportingBtn.optionCanBeNone = false;
		}

		/// <summary>
		/// An empty field hides the clear button; any text shows it.
		/// </summary>
		public void CheckForSearchInput ()
		{
				if(searchInput.value.Length > 0)
				{
						clearSearchBtn.gameObject.SetActive(true);
				}
				else
				{
						clearSearchBtn.gameObject.SetActive(false);
				}
		}

		/// <summary>
		/// Registers two display modes on the base Dialog. Their effect is handled by Dialog and
		/// DialogManager.
		/// </summary>
		public override void InitDialogMode ()
		{
				dialogModes.Add (MODE_TYPE_QUEUE_FIRST);
				dialogModes.Add (MODE_TYPE_FORCE_SHOW);
		}

		/// <summary>
		/// Hides all four sub-tab rows and the side strip, leaving no category-specific controls
		/// visible.
		/// </summary>
		public void ResetViews ()
		{
				HideDecorButtonsContainer ();
				HideThemeButtonsContainer ();
				HideInventoryButtonsContainer ();
				HideDogButtonsContainer ();
				rightDynamicSprite.gameObject.SetActive (false);
		}

		/// <summary>
		/// Opens the All dogs list through SetDogAllCategory, which rebuilds it even if curCategory
		/// already matches. It then shows the side strip and the dog sub-tab row.
		/// </summary>
		public void ShowShopBirdView ()
		{
				curCategory = ShopDataManager.CATEGORY_ALL_BIRDS;
				this.dogAllBtn.value = true;
				this.SetDogAllCategory ();
				this.rightDynamicSprite.gameObject.SetActive (true);
				this.ShowDogButtonsContainer ();
		}

		/// <summary>
		/// Chests have no sub-tabs, so the side strip is hidden after the list is built.
		/// </summary>
		public void ShowChestView ()
		{
				curCategory = ShopDataManager.CATEGORY_CHEST;
				ShowShopView (ShopDataManager.CATEGORY_CHEST);
				this.rightDynamicSprite.gameObject.SetActive (false);
		}

		/// <summary>
		/// Opens the whole inventory category. Unlike OpenInventory, it does not touch toggles or
		/// styles.
		/// </summary>
		public void ShowInventoryView ()
		{
				curCategory = ShopDataManager.CATEGORY_INVENTORY;
				ShowShopView (ShopDataManager.CATEGORY_INVENTORY);
		}

		/// <summary>
		/// Every style method shows the large selected image for its own tab and the small image
		/// for each sibling, then tints the side strip. The floor style also switches the currency
		/// slot to coins, so the theme tab shows coins when it opens on floor.
		/// </summary>
		public void SetThemeFloorToggleStyle ()
		{
				themeFloorSelectedImg.gameObject.SetActive (true);
				themeFloorSelectedImgMini.gameObject.SetActive (false);
				themeRoofSelectedImgMini.gameObject.SetActive (true);
				themeWallSelectedImgMini.gameObject.SetActive (true);
				themeModelSelectedImgMini.gameObject.SetActive (true);
				themeWallSelectedImg.gameObject.SetActive (false);
				themeRoofSelectedImg.gameObject.SetActive (false);
				themeModelSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = redColor;
				ShowCoinButton ();
		}

		/// <summary>
		/// Wall style uses a pink strip. It leaves the currency button as it was.
		/// </summary>
		public void SetThemeWallToggleStyle ()
		{
				themeWallSelectedImg.gameObject.SetActive (true);
				themeWallSelectedImgMini.gameObject.SetActive (false);
				themeRoofSelectedImgMini.gameObject.SetActive (true);
				themeFloorSelectedImgMini.gameObject.SetActive (true);
				themeModelSelectedImgMini.gameObject.SetActive (true);
				themeFloorSelectedImg.gameObject.SetActive (false);
				themeRoofSelectedImg.gameObject.SetActive (false);
				themeModelSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = pinkColor;
		}

		/// <summary>
		/// Roof style uses a purple strip, matching the roof tab background set in Start.
		/// </summary>
		public void SetThemeRoofToggleStyle ()
		{
				themeRoofSelectedImg.gameObject.SetActive (true);
				themeRoofSelectedImgMini.gameObject.SetActive (false);
				themeFloorSelectedImgMini.gameObject.SetActive (true);
				themeWallSelectedImgMini.gameObject.SetActive (true);
				themeModelSelectedImgMini.gameObject.SetActive (true);
				themeWallSelectedImg.gameObject.SetActive (false);
				themeFloorSelectedImg.gameObject.SetActive (false);
				themeModelSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = purpleColor;
		}

		/// <summary>
		/// Model style uses a coral strip, matching the model tab background.
		/// </summary>
		public void SetThemeModelToggleStyle ()
		{
				themeModelSelectedImg.gameObject.SetActive (true);
				themeModelSelectedImgMini.gameObject.SetActive (false);
				themeRoofSelectedImgMini.gameObject.SetActive (true);
				themeWallSelectedImgMini.gameObject.SetActive (true);
				themeFloorSelectedImgMini.gameObject.SetActive (true);
				themeWallSelectedImg.gameObject.SetActive (false);
				themeRoofSelectedImg.gameObject.SetActive (false);
				themeFloorSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = coralColor;
		}

		/// <summary>
		/// Inventory styles cover six tabs, so each one hides five large images and shows five
		/// small ones. The items style uses the salad strip colour.
		/// </summary>
		public void SetInventoryItemsToggleStyle ()
		{
				inventoryItemsSelectedImg.gameObject.SetActive (true);
				inventoryItemsSelectedImgMini.gameObject.SetActive (false);
				inventoryRoofSelectedImgMini.gameObject.SetActive (true);
				inventoryWallSelectedImgMini.gameObject.SetActive (true);
				inventoryModelSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImgMini.gameObject.SetActive (true);
				inventoryPetsSelectedImgMini.gameObject.SetActive (true);
				inventoryWallSelectedImg.gameObject.SetActive (false);
				inventoryRoofSelectedImg.gameObject.SetActive (false);
				inventoryModelSelectedImg.gameObject.SetActive (false);
				inventoryPetsSelectedImg.gameObject.SetActive (false);
				inventoryFloorSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = saladColor;
		}

		/// <summary>
		/// Pets style uses a yellow strip, the colour painted on the bird tab in Start.
		/// </summary>
		public void SetInventoryPetsToggleStyle ()
		{
				inventoryPetsSelectedImg.gameObject.SetActive (true);
				inventoryPetsSelectedImgMini.gameObject.SetActive (false);
				inventoryRoofSelectedImgMini.gameObject.SetActive (true);
				inventoryWallSelectedImgMini.gameObject.SetActive (true);
				inventoryModelSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImgMini.gameObject.SetActive (true);
				inventoryItemsSelectedImgMini.gameObject.SetActive (true);
				inventoryWallSelectedImg.gameObject.SetActive (false);
				inventoryRoofSelectedImg.gameObject.SetActive (false);
				inventoryModelSelectedImg.gameObject.SetActive (false);
				inventoryFloorSelectedImg.gameObject.SetActive (false);
				inventoryItemsSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = yellowColor;
		}

		/// <summary>
		/// Inventory floor style uses a red strip.
		/// </summary>
		public void SetInventoryFloorToggleStyle ()
		{
				inventoryFloorSelectedImg.gameObject.SetActive (true);
				inventoryFloorSelectedImgMini.gameObject.SetActive (false);
				inventoryRoofSelectedImgMini.gameObject.SetActive (true);
				inventoryWallSelectedImgMini.gameObject.SetActive (true);
				inventoryModelSelectedImgMini.gameObject.SetActive (true);
				inventoryPetsSelectedImgMini.gameObject.SetActive (true);
				inventoryItemsSelectedImgMini.gameObject.SetActive (true);
				inventoryWallSelectedImg.gameObject.SetActive (false);
				inventoryRoofSelectedImg.gameObject.SetActive (false);
				inventoryModelSelectedImg.gameObject.SetActive (false);
				inventoryPetsSelectedImg.gameObject.SetActive (false);
				inventoryItemsSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = redColor;
		}

		/// <summary>
		/// Inventory wall style uses a pink strip.
		/// </summary>
		public void SetInventoryWallToggleStyle ()
		{
				inventoryWallSelectedImg.gameObject.SetActive (true);
				inventoryWallSelectedImgMini.gameObject.SetActive (false);
				inventoryRoofSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImgMini.gameObject.SetActive (true);
				inventoryModelSelectedImgMini.gameObject.SetActive (true);
				inventoryPetsSelectedImgMini.gameObject.SetActive (true);
				inventoryItemsSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImg.gameObject.SetActive (false);
				inventoryRoofSelectedImg.gameObject.SetActive (false);
				inventoryModelSelectedImg.gameObject.SetActive (false);
				inventoryPetsSelectedImg.gameObject.SetActive (false);
				inventoryItemsSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = pinkColor;
		}

		/// <summary>
		/// Inventory roof style uses a purple strip.
		/// </summary>
		public void SetInventoryRoofToggleStyle ()
		{
				inventoryRoofSelectedImg.gameObject.SetActive (true);
				inventoryRoofSelectedImgMini.gameObject.SetActive (false);
				inventoryWallSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImgMini.gameObject.SetActive (true);
				inventoryModelSelectedImgMini.gameObject.SetActive (true);
				inventoryPetsSelectedImgMini.gameObject.SetActive (true);
				inventoryItemsSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImg.gameObject.SetActive (false);
				inventoryWallSelectedImg.gameObject.SetActive (false);
				inventoryModelSelectedImg.gameObject.SetActive (false);
				inventoryPetsSelectedImg.gameObject.SetActive (false);
				inventoryItemsSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = purpleColor;
		}

		/// <summary>
		/// Inventory model style uses a coral strip.
		/// </summary>
		public void SetInventoryModelToggleStyle ()
		{
				inventoryModelSelectedImg.gameObject.SetActive (true);
				inventoryModelSelectedImgMini.gameObject.SetActive (false);
				inventoryWallSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImgMini.gameObject.SetActive (true);
				inventoryRoofSelectedImgMini.gameObject.SetActive (true);
				inventoryPetsSelectedImgMini.gameObject.SetActive (true);
				inventoryItemsSelectedImgMini.gameObject.SetActive (true);
				inventoryFloorSelectedImg.gameObject.SetActive (false);
				inventoryWallSelectedImg.gameObject.SetActive (false);
				inventoryRoofSelectedImg.gameObject.SetActive (false);
				inventoryPetsSelectedImg.gameObject.SetActive (false);
				inventoryItemsSelectedImg.gameObject.SetActive (false);
				rightDynamicSprite.color = coralColor;
		}

		/// <summary>
		/// Sporting style. The herding tab's images are the Big and Small fields, and the strip
		/// takes dogMoloserColor.
		/// </summary>
		public void SetDogSportingToggleStyle ()
		{
				dogSportingSelectedImg.gameObject.SetActive (true);
				dogSportingSelectedImgMini.gameObject.SetActive (false);
				dogHerdingBigImage.gameObject.SetActive (false);
				dogHerdingSmallImage.gameObject.SetActive (true);
				dogHoundsSelectedImg.gameObject.SetActive (false);
				dogHoundsSelectedImgMini.gameObject.SetActive (true);
				dogTerriersSelectedImg.gameObject.SetActive (false);
				dogTerriersSelectedImgMini.gameObject.SetActive (true);
				dogWorkingSelectedImg.gameObject.SetActive (false);
				dogWorkingSelectedImgMini.gameObject.SetActive (true);
				dogToySelectedImg.gameObject.SetActive (false);
				dogToySelectedImgMini.gameObject.SetActive (true);
				dogNonSportingSelectedImg.gameObject.SetActive (false);
				dogNonSportingSelectedImgMini.gameObject.SetActive (true);
				dogAllSelectedImg.gameObject.SetActive (false);
				dogAllSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = dogMoloserColor;
		}

		/// <summary>
		/// All dogs style. It is the only dog style that also changes the currency slot, here to
		/// bones, the currency BuyCardForBone spends on dog cards.
		/// </summary>
		public void SetDogAllToggleStyle ()
		{
				dogAllSelectedImg.gameObject.SetActive (true);
				dogAllSelectedImgMini.gameObject.SetActive (false);
				dogSportingSelectedImg.gameObject.SetActive (false);
				dogSportingSelectedImgMini.gameObject.SetActive (true);
				dogHerdingBigImage.gameObject.SetActive (false);
				dogHerdingSmallImage.gameObject.SetActive (true);
				dogHoundsSelectedImg.gameObject.SetActive (false);
				dogHoundsSelectedImgMini.gameObject.SetActive (true);
				dogTerriersSelectedImg.gameObject.SetActive (false);
				dogTerriersSelectedImgMini.gameObject.SetActive (true);
				dogWorkingSelectedImg.gameObject.SetActive (false);
				dogWorkingSelectedImgMini.gameObject.SetActive (true);
				dogToySelectedImg.gameObject.SetActive (false);
				dogToySelectedImgMini.gameObject.SetActive (true);
				dogNonSportingSelectedImg.gameObject.SetActive (false);
				dogNonSportingSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = dogAllColor;
				ShowBoneButton ();
		}

		/// <summary>
		/// Herding style. The strip takes dogHerdingColor.
		/// </summary>
		public void SetDogHerdingToggleStyle ()
		{
				dogHerdingBigImage.gameObject.SetActive (true);
				dogHerdingSmallImage.gameObject.SetActive (false);
				dogSportingSelectedImg.gameObject.SetActive (false);
				dogSportingSelectedImgMini.gameObject.SetActive (true);
				dogHoundsSelectedImg.gameObject.SetActive (false);
				dogHoundsSelectedImgMini.gameObject.SetActive (true);
				dogTerriersSelectedImg.gameObject.SetActive (false);
				dogTerriersSelectedImgMini.gameObject.SetActive (true);
				dogToySelectedImg.gameObject.SetActive (false);
				dogToySelectedImgMini.gameObject.SetActive (true);
				dogNonSportingSelectedImg.gameObject.SetActive (false);
				dogNonSportingSelectedImgMini.gameObject.SetActive (true);
				dogAllSelectedImg.gameObject.SetActive (false);
				dogAllSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = dogHerdingColor;
		}

		/// <summary>
		/// Hounds style. The strip takes dogHoundColor, the same tint as the hounds tab background.
		/// </summary>
		public void SetDogHoundsToggleStyle ()
		{
				dogHoundsSelectedImg.gameObject.SetActive (true);
				dogHoundsSelectedImgMini.gameObject.SetActive (false);
				dogHerdingBigImage.gameObject.SetActive (false);
				dogHerdingSmallImage.gameObject.SetActive (true);
				dogSportingSelectedImg.gameObject.SetActive (false);
				dogSportingSelectedImgMini.gameObject.SetActive (true);
				dogTerriersSelectedImg.gameObject.SetActive (false);
				dogTerriersSelectedImgMini.gameObject.SetActive (true);
				dogWorkingSelectedImg.gameObject.SetActive (false);
				dogWorkingSelectedImgMini.gameObject.SetActive (true);
				dogToySelectedImg.gameObject.SetActive (false);
				dogToySelectedImgMini.gameObject.SetActive (true);
				dogNonSportingSelectedImg.gameObject.SetActive (false);
				dogNonSportingSelectedImgMini.gameObject.SetActive (true);
				dogAllSelectedImg.gameObject.SetActive (false);
				dogAllSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = dogHoundColor;
		}

		/// <summary>
		/// Terriers style. The strip takes dogTerrierColor, matching the terriers tab.
		/// </summary>
		public void SetDogTerriersToggleStyle ()
		{
				dogTerriersSelectedImg.gameObject.SetActive (true);
				dogTerriersSelectedImgMini.gameObject.SetActive (false);
				dogHerdingBigImage.gameObject.SetActive (false);
				dogHerdingSmallImage.gameObject.SetActive (true);
				dogHoundsSelectedImg.gameObject.SetActive (false);
				dogHoundsSelectedImgMini.gameObject.SetActive (true);
				dogSportingSelectedImg.gameObject.SetActive (false);
				dogSportingSelectedImgMini.gameObject.SetActive (true);
				dogWorkingSelectedImg.gameObject.SetActive (false);
				dogWorkingSelectedImgMini.gameObject.SetActive (true);
				dogToySelectedImg.gameObject.SetActive (false);
				dogToySelectedImgMini.gameObject.SetActive (true);
				dogNonSportingSelectedImg.gameObject.SetActive (false);
				dogNonSportingSelectedImgMini.gameObject.SetActive (true);
				dogAllSelectedImg.gameObject.SetActive (false);
				dogAllSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = dogTerrierColor;
		}

		/// <summary>
		/// Working style. The strip takes dogHerdingColor, which Start also paints on the working
		/// tab.
		/// </summary>
		public void SetDogWorkingToggleStyle ()
		{
				dogWorkingSelectedImg.gameObject.SetActive (true);
				dogWorkingSelectedImgMini.gameObject.SetActive (false);
				dogHerdingBigImage.gameObject.SetActive (false);
				dogHerdingSmallImage.gameObject.SetActive (true);
				dogHoundsSelectedImg.gameObject.SetActive (false);
				dogHoundsSelectedImgMini.gameObject.SetActive (true);
				dogTerriersSelectedImg.gameObject.SetActive (false);
				dogTerriersSelectedImgMini.gameObject.SetActive (true);
				dogSportingSelectedImg.gameObject.SetActive (false);
				dogSportingSelectedImgMini.gameObject.SetActive (true);
				dogToySelectedImg.gameObject.SetActive (false);
				dogToySelectedImgMini.gameObject.SetActive (true);
				dogNonSportingSelectedImg.gameObject.SetActive (false);
				dogNonSportingSelectedImgMini.gameObject.SetActive (true);
				dogAllSelectedImg.gameObject.SetActive (false);
				dogAllSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = dogHerdingColor;
		}

		/// <summary>
		/// Toy style. The strip takes dogToyColor, matching the toy tab.
		/// </summary>
		public void SetDogToyToggleStyle ()
		{
				dogToySelectedImg.gameObject.SetActive (true);
				dogToySelectedImgMini.gameObject.SetActive (false);
				dogHerdingBigImage.gameObject.SetActive (false);
				dogHerdingSmallImage.gameObject.SetActive (true);
				dogHoundsSelectedImg.gameObject.SetActive (false);
				dogHoundsSelectedImgMini.gameObject.SetActive (true);
				dogTerriersSelectedImg.gameObject.SetActive (false);
				dogTerriersSelectedImgMini.gameObject.SetActive (true);
				dogWorkingSelectedImg.gameObject.SetActive (false);
				dogWorkingSelectedImgMini.gameObject.SetActive (true);
				dogSportingSelectedImg.gameObject.SetActive (false);
				dogSportingSelectedImgMini.gameObject.SetActive (true);
				dogNonSportingSelectedImg.gameObject.SetActive (false);
				dogNonSportingSelectedImgMini.gameObject.SetActive (true);
				dogAllSelectedImg.gameObject.SetActive (false);
				dogAllSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = dogToyColor;
		}

		/// <summary>
		/// Non-sporting style. The strip takes orangeColor, matching that tab's background.
		/// </summary>
		public void SetDogNonSportingToggleStyle ()
		{
				dogNonSportingSelectedImg.gameObject.SetActive (true);
				dogNonSportingSelectedImgMini.gameObject.SetActive (false);
				dogHerdingBigImage.gameObject.SetActive (false);
				dogHerdingSmallImage.gameObject.SetActive (true);
				dogHoundsSelectedImg.gameObject.SetActive (false);
				dogHoundsSelectedImgMini.gameObject.SetActive (true);
				dogTerriersSelectedImg.gameObject.SetActive (false);
				dogTerriersSelectedImgMini.gameObject.SetActive (true);
				dogWorkingSelectedImg.gameObject.SetActive (false);
				dogWorkingSelectedImgMini.gameObject.SetActive (true);
				dogToySelectedImg.gameObject.SetActive (false);
				dogToySelectedImgMini.gameObject.SetActive (true);
				dogSportingSelectedImg.gameObject.SetActive (false);
				dogSportingSelectedImgMini.gameObject.SetActive (true);
				dogAllSelectedImg.gameObject.SetActive (false);
				dogAllSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = orangeColor;
		}

		/// <summary>
		/// Decor styles cover nine tabs; carpet uses a red strip. SetShopViewByCategory applies
		/// this style through Invoke one second later rather than directly.
		/// </summary>
		public void SetDecorCarpetToggleStyle ()
		{
				decorCarpetSelectedImg.gameObject.SetActive (true);
				decorCarpetSelectedImgMini.gameObject.SetActive (false);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = redColor;
		}

		/// <summary>
		/// Sofa style uses a pink strip. It also switches to the coin button, because sofa is the
		/// sub-tab the decor tab opens on.
		/// </summary>
		public void SetDecorSofaToggleStyle ()
		{
				decorSofaSelectedImg.gameObject.SetActive (true);
				decorSofaSelectedImgMini.gameObject.SetActive (false);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = pinkColor;
				ShowCoinButton ();
		}

		/// <summary>
		/// Armchair style uses a purple strip, matching its tab background.
		/// </summary>
		public void SetDecorArmchairToggleStyle ()
		{
				decorArmchairSelectedImg.gameObject.SetActive (true);
				decorArmchairSelectedImgMini.gameObject.SetActive (false);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = purpleColor;
		}

		/// <summary>
		/// Lamp style uses a coral strip.
		/// </summary>
		public void SetDecorLampToggleStyle ()
		{
				decorLampSelectedImg.gameObject.SetActive (true);
				decorLampSelectedImgMini.gameObject.SetActive (false);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = coralColor;
		}

		/// <summary>
		/// Bed style uses a salad strip.
		/// </summary>
		public void SetDecorBedToggleStyle ()
		{
				decorBedSelectedImg.gameObject.SetActive (true);
				decorBedSelectedImgMini.gameObject.SetActive (false);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = saladColor;
		}

		/// <summary>
		/// Shelf style uses a yellow strip.
		/// </summary>
		public void SetDecorShelfToggleStyle ()
		{
				decorShelfSelectedImg.gameObject.SetActive (true);
				decorShelfSelectedImgMini.gameObject.SetActive (false);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = yellowColor;
		}

		/// <summary>
		/// Picture style uses an orange strip.
		/// </summary>
		public void SetDecorPictureToggleStyle ()
		{
				decorPictureSelectedImg.gameObject.SetActive (true);
				decorPictureSelectedImgMini.gameObject.SetActive (false);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = orangeColor;
		}

		/// <summary>
		/// Table style uses a brown strip; misc shares the same colour.
		/// </summary>
		public void SetDecorTableToggleStyle ()
		{
				decorTableSelectedImg.gameObject.SetActive (true);
				decorTableSelectedImgMini.gameObject.SetActive (false);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorMiscSelectedImg.gameObject.SetActive (false);
				decorMiscSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = brownColor;
		}

		/// <summary>
		/// Misc style uses a brown strip, the same as table.
		/// </summary>
		public void SetDecorMiscToggleStyle ()
		{
				decorMiscSelectedImg.gameObject.SetActive (true);
				decorMiscSelectedImgMini.gameObject.SetActive (false);
				decorPictureSelectedImg.gameObject.SetActive (false);
				decorPictureSelectedImgMini.gameObject.SetActive (true);
				decorShelfSelectedImg.gameObject.SetActive (false);
				decorShelfSelectedImgMini.gameObject.SetActive (true);
				decorBedSelectedImg.gameObject.SetActive (false);
				decorBedSelectedImgMini.gameObject.SetActive (true);
				decorLampSelectedImg.gameObject.SetActive (false);
				decorLampSelectedImgMini.gameObject.SetActive (true);
				decorArmchairSelectedImg.gameObject.SetActive (false);
				decorArmchairSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorCarpetSelectedImg.gameObject.SetActive (false);
				decorCarpetSelectedImgMini.gameObject.SetActive (true);
				decorSofaSelectedImg.gameObject.SetActive (false);
				decorSofaSelectedImgMini.gameObject.SetActive (true);
				decorTableSelectedImg.gameObject.SetActive (false);
				decorTableSelectedImgMini.gameObject.SetActive (true);
				rightDynamicSprite.color = brownColor;
		}

		/// <summary>
		/// Each Set...Category method applies its tab style first, then returns early if that
		/// category is already listed. Tapping the active tab therefore repaints it without
		/// rebuilding the list. Otherwise the method records the key and calls ShowShopView.
		/// </summary>
		public void SetFloorCategory ()
		{
				SetThemeFloorToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_THEME_FLOOR))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_THEME_FLOOR;
				ShowShopView (ShopDataManager.CATEGORY_THEME_FLOOR);
		}

		/// <summary>
		/// Unlike its siblings, this one has no early return, so tapping All always rebuilds the
		/// dog list.
		/// </summary>
		public void SetDogAllCategory ()
		{
				this.SetDogAllToggleStyle ();
				curCategory = ShopDataManager.CATEGORY_ALL_BIRDS;
				ShowShopView (ShopDataManager.CATEGORY_ALL_BIRDS);
		}

		/// <summary>
		/// The sporting tab opens the CATEGORY_MOLOSSER_BIRDS list.
		/// </summary>
		public void SetDogMolosserCategory ()
		{
				this.SetDogSportingToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_MOLOSSER_BIRDS))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_MOLOSSER_BIRDS;
				ShowShopView (ShopDataManager.CATEGORY_MOLOSSER_BIRDS);
		}

		/// <summary>
		/// Here the style is applied after ShowShopView, and only when the category changes, so
		/// re-tapping the active herding tab changes nothing at all.
		/// </summary>
		public void SetDogHerdingCategory ()
		{
				if (curCategory.Equals (ShopDataManager.CATEGORY_HERDING_BIRDS))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_HERDING_BIRDS;
				ShowShopView (ShopDataManager.CATEGORY_HERDING_BIRDS);
				this.SetDogHerdingToggleStyle ();
		}

		/// <summary>
		/// Hounds tab opens CATEGORY_HOUND_BIRDS.
		/// </summary>
		public void SetDogHoundsCategory ()
		{
				this.SetDogHoundsToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_HOUND_BIRDS))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_HOUND_BIRDS;
				ShowShopView (ShopDataManager.CATEGORY_HOUND_BIRDS);
		}

		/// <summary>
		/// Terriers tab opens CATEGORY_TERRIER_BIRDS.
		/// </summary>
		public void SetDogTerriersCategory ()
		{
				this.SetDogTerriersToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_TERRIER_BIRDS))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_TERRIER_BIRDS;
				ShowShopView (ShopDataManager.CATEGORY_TERRIER_BIRDS);
		}

		/// <summary>
		/// Toy tab opens CATEGORY_TOY_BIRDS.
		/// </summary>
		public void SetDogToyCategory ()
		{
				this.SetDogToyToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_TOY_BIRDS))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_TOY_BIRDS;
				ShowShopView (ShopDataManager.CATEGORY_TOY_BIRDS);
		}

		/// <summary>
		/// Decor sub-tabs follow the same style, early-return, rebuild pattern, each with its own
		/// CATEGORY_DECOR key.
		/// </summary>
		public void SetDecorCarpetCategory ()
		{
				SetDecorCarpetToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_CARPET))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_CARPET;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_CARPET);
		}

		public void SetDecorSofaCategory ()
		{
				SetDecorSofaToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_SOFA))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_SOFA;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_SOFA);
		}

		public void SetDecorArmchairCategory ()
		{
				SetDecorArmchairToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_ARMCHAIR))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_ARMCHAIR;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_ARMCHAIR);
		}

		public void SetDecorBedCategory ()
		{
				SetDecorBedToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_BED))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_BED;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_BED);
		}

		public void SetDecorShelfCategory ()
		{
				SetDecorShelfToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_SHELF))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_SHELF;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_SHELF);
		}

		public void SetDecorLampCategory ()
		{
				SetDecorLampToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_LAMP))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_LAMP;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_LAMP);
		}

		public void SetDecorPictureCategory ()
		{
				SetDecorPictureToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_PICTURE))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_PICTURE;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_PICTURE);
		}

		public void SetDecorTableCategory ()
		{
				SetDecorTableToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_TABLE))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_TABLE;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_TABLE);
		}

		public void SetDecorMiscCategory ()
		{
				SetDecorMiscToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_DECOR_MISC))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_DECOR_MISC;
				ShowShopView (ShopDataManager.CATEGORY_DECOR_MISC);
		}

		/// <summary>
		/// Wall tab opens CATEGORY_THEME_WALL.
		/// </summary>
		public void SetWallCategory ()
		{
				SetThemeWallToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_THEME_WALL))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_THEME_WALL;
				ShowShopView (ShopDataManager.CATEGORY_THEME_WALL);
		}

		/// <summary>
		/// Roof tab opens the CATEGORY_THEME_CEILING list.
		/// </summary>
		public void SetRoofCategory ()
		{
				this.SetThemeRoofToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_THEME_CEILING))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_THEME_CEILING;
				ShowShopView (ShopDataManager.CATEGORY_THEME_CEILING);
		}

		/// <summary>
		/// Model tab opens CATEGORY_THEME_MODEL.
		/// </summary>
		public void SetModelCategory ()
		{
				this.SetThemeModelToggleStyle ();
				if (curCategory.Equals (ShopDataManager.CATEGORY_THEME_MODEL))
				{
						return;
				}
				curCategory = ShopDataManager.CATEGORY_THEME_MODEL;
				ShowShopView (ShopDataManager.CATEGORY_THEME_MODEL);
		}

		/// <summary>
		/// Pets inventory sub-tab lists INVENTORY_BIRDS.
		/// </summary>
		public void SetInventoryBirds ()
		{
				this.SetInventoryPetsToggleStyle ();
				if (curCategory.Equals (ShopDataManager.INVENTORY_BIRDS))
				{
						return;
				}
				curCategory = ShopDataManager.INVENTORY_BIRDS;
				ShowShopView (ShopDataManager.INVENTORY_BIRDS);
		}

		/// <summary>
		/// Items inventory sub-tab lists INVENTORY_ITEMS.
		/// </summary>
		public void SetInventoryItems ()
		{
				this.SetInventoryItemsToggleStyle ();
				if (curCategory.Equals (ShopDataManager.INVENTORY_ITEMS))
				{
						return;
				}
				curCategory = ShopDataManager.INVENTORY_ITEMS;
				ShowShopView (ShopDataManager.INVENTORY_ITEMS);
		}

		/// <summary>
		/// Floors inventory sub-tab lists INVENTORY_FLOORS.
		/// </summary>
		public void SetInventoryFloor ()
		{
				this.SetInventoryFloorToggleStyle ();
				if (curCategory.Equals (ShopDataManager.INVENTORY_FLOORS))
				{
						return;
				}
				curCategory = ShopDataManager.INVENTORY_FLOORS;
				ShowShopView (ShopDataManager.INVENTORY_FLOORS);
		}

		public void SetInventoryWall ()
		{
				this.SetInventoryWallToggleStyle ();
				if (curCategory.Equals (ShopDataManager.INVENTORY_WALLS))
				{
						return;
				}
				curCategory = ShopDataManager.INVENTORY_WALLS;
				ShowShopView (ShopDataManager.INVENTORY_WALLS);
		}

		public void SetInventoryRoof ()
		{
				this.SetInventoryRoofToggleStyle ();
				if (curCategory.Equals (ShopDataManager.INVENTORY_CEILINGS))
				{
						return;
				}
				curCategory = ShopDataManager.INVENTORY_CEILINGS;
				ShowShopView (ShopDataManager.INVENTORY_CEILINGS);
		}

		/// <summary>
		/// Models inventory sub-tab lists INVENTORY_MODELS.
		/// </summary>
		public void SetInventoryModel ()
		{
				this.SetInventoryModelToggleStyle ();
				if (curCategory.Equals (ShopDataManager.INVENTORY_MODELS))
				{
						return;
				}
				curCategory = ShopDataManager.INVENTORY_MODELS;
				ShowShopView (ShopDataManager.INVENTORY_MODELS);
		}

		/// <summary>
		/// Rebuilds the open list when data changes elsewhere, and closes purchase dialogs that
		/// could show stale values. It does nothing while the menu shows (curCategory empty) or the
		/// dialog is closed.
		/// </summary>
		public void UpdateObjects ()
		{
				if (curCategory.Equals (string.Empty) || !IsOpen) {
						return;
				}
				ShowShopView (curCategory);
				HideOtherDialogs ();
		}

		/// <summary>
		/// Closes the alert dialog, and each of the four purchase dialogs that is currently open.
		/// </summary>
		public void HideOtherDialogs ()
		{
				DialogManager.GetInstance ().HideAlertDialog ();
				if(this.gameScene.buyFeathersDialog.IsOpen)
				{
						this.gameScene.buyFeathersDialog.Hide ();
				}
				if(this.gameScene.buyCoinsDialogScript.IsOpen)
				{
						this.gameScene.buyCoinsDialogScript.Hide ();
				}
				if(this.gameScene.birdBuyDialogScript.IsOpen)
				{
						this.gameScene.birdBuyDialogScript.Hide ();
				}
				if(this.gameScene.itemBuyDialogScript.IsOpen)
				{
						this.gameScene.itemBuyDialogScript.Hide ();
				}
		}

		/// <summary>
		/// UIWrapContent calls this whenever a pooled child is moved into a slot; realIndex is that
		/// slot's position in dataList. The method activates the child, binds it to
		/// dataList[realIndex], stops any highlight left from an earlier binding, and rewires its
		/// clicks.
		/// </summary>
		void OnInitializeItem (GameObject go, int wrapIndex, int realIndex)
		{
				FlingerItem flingerItem;

				flingerItem = go.GetComponent<FlingerItem> ();
				flingerItem.gameObject.SetActive (true);

				flingerItem.shopDialog = this;
				flingerItem.index = realIndex;

				// A recycled child may still be pulsing from a scroll-to highlight. Turning the
				// tween off keeps that pulse from carrying over to new data.
				flingerItem.GetComponent<TweenScale> ().enabled = false;

				// Appended on every bind, so the scroll helpers can find the child that currently
				// shows a target entry.
				flingerItemList.Add (flingerItem);

				flingerItem.InitFlingerItem (dataList [realIndex], realIndex);


				// Handlers are cleared before adding because the same child is rebound many times.
				// Without the Clear, each scroll would attach another call to InitFlingerClick.
				flingerItem.buyBtn.onClick.Clear ();
				flingerItem.GetComponent<UIButton> ().onClick.Clear ();
				// The lambdas read flingerItemData and the texture at click time, so a click acts
				// on whatever the child shows at that moment. The buy button and a tap on the
				// whole card do the same thing.
				EventDelegate.Add (flingerItem.buyBtn.onClick, () => {
						InitFlingerClick (flingerItem, flingerItem.image.mainTexture);
				});

				EventDelegate.Add (flingerItem.GetComponent<UIButton> ().onClick, () => {
						InitFlingerClick (flingerItem, flingerItem.image.mainTexture);
				});

				flingerItem.inventoryBtn.onClick.Clear ();
				// Inventory shortcut on a shop card. It casts the bound data to ShopItemData and
				// opens the inventory category that InventoryManager maps that item id to.
				EventDelegate.Add (flingerItem.inventoryBtn.onClick, () => {
						OpenInventory (InventoryManager.GetInstance ().GetCurrentCategoryByItemId (((ShopItemData)flingerItem.flingerItemData).ItemId));
				});
		}

		/// <summary>
		/// Opens an inventory sub-list by key. The items toggle and style are applied whatever key
		/// is passed, so another inventory key shows its own list with the items tab highlighted.
		/// </summary>
		public void OpenInventory (string category)
		{
				curCategory = category;
				ShowShopView (category);
				itemToggle.value = true;
				SetInventoryItemsToggleStyle ();
				rightDynamicSprite.gameObject.SetActive (true);
		}

		/// <summary>
		/// Adds a fresh UIWrapContent to WrapContentGO sized for dataList, then creates the pooled
		/// children it will recycle. OnInitializeItem fills those children with data.
		/// </summary>
		public void CreateShopItems (string id = "")
		{
				UIWrapContent wrapContent = WrapContentGO.AddComponent<UIWrapContent> ();
				wrapContent.itemSize = cellItemWidth;

				// NGUI's UIWrapContent treats equal minIndex and maxIndex as unbounded, and
				// minIndex is left at 0. Count - 1 would give 0 for a one-entry list; Count - 2
				// gives -1 instead, and -2 for an empty list.
				if (dataList.Count <= 1) {
						wrapContent.maxIndex = dataList.Count - 2;
				} else {
						wrapContent.maxIndex = dataList.Count - 1;
				}

				// cullContent hides children outside the panel. hideInactive leaves inactive
				// children out of the layout.
				wrapContent.cullContent = true;
				wrapContent.hideInactive = true;
				wrapContent.onInitializeItem = OnInitializeItem;
				// Cleared before any child exists, so the list only collects cards bound to the
				// new dataList.
				flingerItemList.Clear ();

				// An empty category shows a placeholder with the no-items text instead of a list.
				if (dataList.Count == 0)
				{
						this.emptyItemBg.gameObject.SetActive (true);
						this.emptyItemsLabel.text = StringsConstants.no_items_shop;
				}
				else
				{
						this.emptyItemBg.gameObject.SetActive (false);
				}

				// Pool size is six children for more than four entries, otherwise one per entry.
				// The next check brings exactly five entries back to five. For example, 3 entries
				// give 3 children, 5 give 5, and 12 give 6 that cycle through all 12.
				int itemNum = 0;
				if (dataList.Count > 4) {
						itemNum = prefabItemsCount;
				} else {
						itemNum = dataList.Count;
				}
				if (dataList.Count == shopVisibleItems) {
						itemNum = dataList.Count;
				}
				for (int i = 0; i < itemNum; i++) {
						NGUITools.AddChild (WrapContentGO, flingerItemPrefab);
				}
				// Springs the scroll panel toward x = 21 with strength 23, resetting the
				// horizontal scroll for the new list.
				SpringPanel.Begin (scrollPanel.gameObject, new Vector3 (21f, scrollPanel.transform.position.y, scrollPanel.transform.position.z), 23);
		}

		/// <summary>
		/// Single click handler for every card; the action depends on the runtime type of the bound
		/// data. Shop items are bought or set. Dogs and items from the inventory get a sell-or-move
		/// prompt. Theme parts from the inventory are removed at once. Cards without data are
		/// ignored.
		/// </summary>
		public void InitFlingerClick (FlingerItem flingerItem, Texture image)
		{
				if (flingerItem.flingerItemData == null) {
						return;
				}

				this.flingerItem = flingerItem;
				if (flingerItem.flingerItemData is ShopItemData) {
						ShopItemData data = (ShopItemData)flingerItem.flingerItemData;

						// If the item is already the active theme of its type, the click does
						// nothing.
						ThemeData data2 = DataManager.GetInstanse().userData.cageData.getCurrentThemeByType(data.Type);
						if (data2 != null && data2.themeId.Equals(data.ItemId)) {
							return;
						}
						// Any item other than userData.currentTheme goes through the purchase
						// checks below. The current theme instead opens the item dialog with its
						// button labelled Set.
						if (!data.ItemId.Equals (userData.currentTheme)) {
								// Two caps apply to the count already in the current cage: the
								// per-level limit (none when GetITemLimitsByLevel returns null)
								// and limitPerCage, where -1 means unlimited. Example: maxCount 3
								// and limitPerCage 5 with 2 owned passes; with 3 owned it fails
								// the level cap.
								ItemLimitData itemLimitData = data.GetITemLimitsByLevel (DataManager.GetInstanse ().userData.level);
								int itemsCount = DataManager.GetInstanse ().GetUserCurCage ().getItemCount (int.Parse (data.ItemId));
								if ((null == itemLimitData || itemLimitData.maxCount > itemsCount) && (data.limitPerCage > itemsCount || data.limitPerCage == -1)) {
										// An item priced zero in both currencies does nothing
										// here.
										if (data.BuyPriceFeather != 0 || data.Price != 0) {
												// The right-hand part reduces to curCategory equal
												// to CATEGORY_NEW with a coin price of 0. Below the
												// item's level, only free featured items get
												// through; others are ignored with no message.
												if (userData.level >= data.Level || (curCategory.Equals (ShopDataManager.CATEGORY_NEW) && (!curCategory.Equals (ShopDataManager.CATEGORY_NEW) || data.Price == 0))) {
														// Feathers are checked before coins. A feather
														// shortfall opens the feather store, or shows a
														// toast when payments are disabled.
														if (userData.feather < data.BuyPriceFeather) {
																if (DataManager.GetInstanse ().userData.configData.disablePayment) {
																		Util.ShowToastMassage (StringsConstants.have_not_money, Color.white, UtilConstants.TOAST_TIME);
																} else {
																		DialogManager.GetInstance ().ShowBuyFeatherDialog ();
																}
														} else if (userData.coin < data.Price) {
																// A coin shortfall only shows a toast; the text
																// depends on whether payments are disabled.
																if (DataManager.GetInstanse ().userData.configData.disablePayment) {
																		Util.ShowToastMassage (StringsConstants.have_not_money, Color.white, UtilConstants.TOAST_TIME);
																} else {
																		Util.ShowToastMassage (StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
																}
														} else if (!InventoryManager.GetInstance ().CheckIsThemeExist (data)) {
																// With enough of both currencies, the confirm dialog
																// opens, unless the theme is already in the
																// inventory, in which case nothing happens.
																DialogManager.GetInstance ().ShowItemBuyConfirmDialog (data, image);
														}
												}
										}
								} else {
									// A level cap below the owned count shows the level message.
									// Every other failure, including owned equal to maxCount,
									// shows the per-cage message. Example: maxCount 3 with 3 owned
									// shows the per-cage text.
									if (itemLimitData != null && itemLimitData.maxCount < itemsCount) {
												Util.ShowToastMassage (StringsConstants.item_limit_level, Color.white, UtilConstants.TOAST_TIME);
									} else {
												Util.ShowToastMassage (StringsConstants.item_limit_per_cage, Color.white, UtilConstants.TOAST_TIME);
									}
								}
						} else {
								// Reuses the purchase dialog with the Set label, so the player can
								// apply an item they already have selected as current theme.
								this.gameScene.itemBuyDialogScript.buyLabel.text = StringsConstants.set;
								this.gameScene.itemBuyDialogScript.Show ();
								this.gameScene.itemBuyDialogScript.InitItemBuy (data, image);
						}
				} else if (flingerItem.flingerItemData is ShopBirdData) {
				} else if (flingerItem.flingerItemData is BirdData) {
						// Inventory dog is remembered for RemoveBird. If the current cage already
						// holds the petCount allowed for its level and id, a toast quoting that
						// limit blocks the action.
						currentInventoryItem = flingerItem;
						BirdData data = (BirdData)flingerItem.flingerItemData;

						if (DataManager.GetInstanse ().GetUserCurCage ().getBirdCount () >= DataManager.GetInstanse ().GetCageUpgradeData (DataManager.GetInstanse ().GetUserCurCage ().level, DataManager.GetInstanse ().GetUserCurCage ().cageId).petCount) {
								Util.ShowToastMassage (string.Format (StringsConstants.cage_limitation, DataManager.GetInstanse ().GetCageUpgradeData (DataManager.GetInstanse ().GetUserCurCage ().level, DataManager.GetInstanse ().GetUserCurCage ().cageId).petCount), Color.white, UtilConstants.TOAST_TIME);
						} else {
								// Sell or move prompt. The first callback sells the dog. The
								// second calls RemoveCreatureFromInventory, which is tied to the
								// move-to-cage button, and closes the shop through gameScene.
								DialogManager.GetInstance ().ShowAlertDialog (StringsConstants.inventory_sell_or_move_title_dog, string.Format (StringsConstants.inventory_sell_or_move_desc, data.name, data.sellReward.valueObject.count), StringsConstants.sell_button, StringsConstants.move_to_cage_button, true, () => {
										DialogManager.GetInstance ().HideAlertDialog ();
										InventoryManager.GetInstance ().SellCreatureFromInventory (data);
								}, () => {
										DialogManager.GetInstance ().HideAlertDialog ();
										InventoryManager.GetInstance ().RemoveCreatureFromInventory (data);
										this.gameScene.ShopDialogScript.Hide ();
								}, null, true);
						}
				} else if (flingerItem.flingerItemData is ItemData) {
					 // Inventory item uses the same prompt, quoting the coin sell price. The move
					 // choice calls removeItemFromInventory with a null second argument and leaves
					 // the shop open.
					 currentInventoryItem = flingerItem;
					ItemData itmData = (ItemData)flingerItem.flingerItemData;
							DialogManager.GetInstance().ShowAlertDialog(StringsConstants.inventory_sell_or_move_title, string.Format(StringsConstants.inventory_sell_or_move_desc_item, itmData.name, itmData.sellPriceCoins.ToString()), StringsConstants.sell_button, StringsConstants.move_to_cage_button, true,
									() => {
										DialogManager.GetInstance().HideAlertDialog();
					InventoryManager.GetInstance().SellItemFromInventory (itmData);
								}, () => {
										DialogManager.GetInstance().HideAlertDialog();
										InventoryManager.GetInstance().removeItemFromInventory(itmData, null);
								}, null, true);
				} else if (flingerItem.flingerItemData is ThemeData) {
					// Inventory theme parts are removed without a prompt.
					currentInventoryItem = flingerItem;
				ThemeData trmData = (ThemeData)flingerItem.flingerItemData;
					InventoryManager.GetInstance ().removeThemeFromInventory (trmData);
				}
		}

		/// <summary>
		/// Buys one card of the card's dog for data.BoneCount bones. With too few bones it shows a
		/// toast and scrolls the packs list to a bone pack: the smaller pack up to
		/// SCROLL_TO_MEGA_PACK_LEVEL, the mega pack above it.
		/// </summary>
		public void BuyCardForBone (FlingerItem flingerItem)
		{
				ShopBirdData data = (ShopBirdData)flingerItem.flingerItemData;
				if (userData.bone < data.BoneCount) {
						Util.ShowToastMassage (StringsConstants.out_of_tokens, Color.white, UtilConstants.TOAST_TIME);

						if (DataManager.GetInstanse().userData.level <= UtilConstants.SCROLL_TO_MEGA_PACK_LEVEL)
						{
							ScrollToCurrentPack (UtilConstants.BONE_PACK_ID);
						}
						else
						{
							ScrollToCurrentPack(UtilConstants.MEGA_BONE_PACK_ID);
						}
				} else {
						// Bones are taken by adding a negative amount through the same action that
						// grants them. The card template is cloned so that setting count to 1 does
						// not change ShopDataManager's copy.
						ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_ADD_BONE, -data.BoneCount);
						CardData card = ShopDataManager.GetInstance ().GetCardById (data.cardId).Clone ();
						card.count = 1;
						ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_ADD_CARD, card);
						// The label update runs after the card is added, so it shows the user's
						// new total from userData rather than the one card bought.
						GameScene.instance.callSyncCage ();
						flingerItem.UpdateCardsLabel (DataManager.GetInstanse ().userData.GetUserCardById (card.id).count, data.birdId);
						GoalManager.getInstance ().BuyCard (card.count, data.geneId);

						// When the dog info dialog is open over a dog, the purchase may bring the
						// user's cards for this id to the next level's requiredCardCount. In that
						// case the level-up target is pulsed and the shop closes. Example: 9
						// owned, 10 required, one bought gives 10 and closes the shop.
						if (GameScene.instance.dogInfoNewDialog.IsOpen && GameScene.instance.dogInfoNewDialog.birdController != null) {
								CardData dogCard = DataManager.GetInstanse ().userData.GetUserCardById (((ShopBirdData)flingerItem.flingerItemData).cardId);

								PetLevelUpFood petLevelUpFoodData = GameScene.instance.dogInfoNewDialog.birdController.gameObject.GetComponent<PetLevelUpFood> ();

								if (comeToGameObject != null && (null != dogCard) && (petLevelUpFoodData.petNextLevelFoodData != null && dogCard.count >= petLevelUpFoodData.petNextLevelFoodData.requiredCardCount)) {
										comeToGameObject.GetComponent<TweenScale> ().enabled = true;
										this.Hide ();
								}
						}
				}
		}

		/// <summary>
		/// Offers to sell one card for ceil(BoneCount * cardSellPriceCoef) bones. Example:
		/// BoneCount 15 and coefficient 0.3 give 4.5, rounded up to 5. The card count is checked
		/// only once the user confirms.
		/// </summary>
		public void SellCard (FlingerItem flingerItem)
		{
				ShopBirdData data = (ShopBirdData)flingerItem.flingerItemData;

				int sellPriceTokens = Mathf.CeilToInt (data.BoneCount * DataManager.GetInstanse ().userData.configData.cardSellPriceCoef);
				DialogManager.GetInstance ().ShowAlertDialog (null, string.Format (StringsConstants.sell_card_message, sellPriceTokens), StringsConstants.sell, StringsConstants.cancel, false, () => {
						DialogManager.GetInstance ().HideAlertDialog ();
						int cardsCount = 0;
						CardData userCard = DataManager.GetInstanse ().userData.GetUserCardById (data.cardId);
						if (userCard != null) {
								cardsCount = userCard.count;
						}
						// Requires at least data.CardCount owned cards. A clone with count -1 goes
						// through ACTION_ADD_CARD to take one card away. The bones are then added,
						// the cage synced, the sale logged and the label refreshed from userData.
						if (data.CardCount <= cardsCount) {
								CardData card = userCard.Clone ();
								card.count = -1;
								ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_ADD_CARD, card);
								ActionManager.getInstanse ().DoAction (ActionManager.Actions.ACTION_ADD_BONE, sellPriceTokens);
								GameScene.instance.callSyncCage ();
								AnalyticsManager.instance.LogCardSellEvent (userCard, sellPriceTokens);
								flingerItem.UpdateCardsLabel (DataManager.GetInstanse ().userData.GetUserCardById (userCard.id).count, data.birdId);
						} else {
								Util.ShowToastMassage (StringsConstants.out_of_cards, Color.white, UtilConstants.TOAST_TIME);
						}
				}, () => {
						DialogManager.GetInstance ().HideAlertDialog ();
				});
		}

		/// <summary>
		/// Opens the packs list and restyles it, then after 0.4 seconds scrolls to and pulses the
		/// pack matching packId. currentGoalItemId must be set before the delayed call inside
		/// GoToChestFlingerItem reads it.
		/// </summary>
		public void ScrollToCurrentPack (string packId)
		{
				ShowShopView (ShopDataManager.CATEGORY_CHEST, packId);

				SetShopViewByCategory (ShopDataManager.CATEGORY_CHEST);

				DisableStaticWidgets ();

				this.currentGoalItemId = packId;
				GoToChestFlingerItem ();
		}

		/// <summary>
		/// Sends an unlock request for a shop item, theme or dog. The type and the feather cost
		/// come from config and depend on the data kind; themes are told apart by a Category equal
		/// to CATEGORY_THEME. With too few feathers no request is sent.
		/// </summary>
		public void UnlockGoods (FlingerItemData flingerItemData)
		{
				string type = string.Empty;
				string id = string.Empty;
				int featherCost = 0;
				if (flingerItemData is ShopItemData) {
						ShopItemData item = (ShopItemData)flingerItemData;
						if (item.Category.Equals (ShopDataManager.CATEGORY_THEME)) {
								type = UnlockedGoodsManager.TYPE_THEME;
								featherCost = userData.configData.themeUnlockFeather;
						} else {
								type = UnlockedGoodsManager.TYPE_ITEM;
								featherCost = userData.configData.itemUnlockFeather;
						}
						id = item.ItemId;
				} else if (flingerItemData is ShopBirdData) {
						ShopBirdData item = (ShopBirdData)flingerItemData;
						type = UnlockedGoodsManager.TYPE_FISH;
						id = item.birdId;
						featherCost = userData.configData.fishUnlockFeather;
				}
				int requiredFeatherCount = featherCost;
				if (userData.feather < requiredFeatherCount) {
				} else {
						// The loading screen covers the request. Both callbacks pass their UI work
						// to gameScene.RunOnMainThread.
						DialogManager.GetInstance ().ShowLoadingScreen ();

						HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject ();
						requestObject.onSuccess = (response) => {
								IDictionary resp = (IDictionary)response;

								gameScene.RunOnMainThread (() => {
										DialogManager.GetInstance ().HideLoadingScreen ();
										int unlockId = Util.OptInt ((IDictionary)resp, "unlock_id", 0);
								});
						};
						requestObject.onError = (errorMessage) => {
								gameScene.RunOnMainThread (() => {
										DialogManager.GetInstance ().ShowSomethingWentWrong ();
								});
						};
						HttpClientManager.getInstance ().UnlockGood (id, type, requestObject);
				}
		}

		/// <summary>
		/// Stores the list before CreateShopItems, which reads dataList for its sizes;
		/// OnInitializeItem later reads it for binding.
		/// </summary>
		public void InitShopView (IList<FlingerItemData> flingerItemDataList, string id = "")
		{
				dataList = flingerItemDataList;
				CreateShopItems (id);
		}

		/// <summary>
		/// Stops the highlight pulse on every bound card. Destroyed cards compare equal to null in
		/// Unity and are skipped.
		/// </summary>
		public void ClearFlingerListScaleTween ()
		{
				for (int i = 0; i < flingerItemList.Count; i++) {
						if (flingerItemList [i] != null) {
								flingerItemList [i].GetComponent<TweenScale> ().enabled = false;
						}
				}
		}

		/// <summary>
		/// Returns the index of the first entry of the chosen kind whose id equals id, or 0 when
		/// none matches, which callers cannot tell apart from a match at index 0. isDog selects
		/// ShopBirdData.birdId instead of ShopItemData.ItemId.
		/// </summary>
		public int GetIndexById (string id, bool isDog)
		{
				int item = 0;
				if (isDog) {
						for (int i = 0; i < dataList.Count; i++) {
								if (dataList [i] is ShopBirdData) {
										if (((ShopBirdData)dataList [i]).birdId.Equals (id)) {
												item = i;
												break;
										}
								}
						}
				} else {
						for (int i = 0; i < dataList.Count; i++) {
								if (dataList [i] is ShopItemData) {
										if (((ShopItemData)dataList [i]).ItemId.Equals (id)) {
												item = i;
												break;
										}
								}
						}
				}
				return item;
		}

		/// <summary>
		/// Finds the bound card showing dataList[itemIndex] and raises moveToSpecifiedFlinger when
		/// found. Without a match it returns the last card in flingerItemList and leaves the flag
		/// unchanged; with an empty list the indexer throws.
		/// </summary>
		public  FlingerItem GetFlingerDogItemById (int itemIndex)
		{
				for (int i = 0; i < flingerItemList.Count; i++)	{
						if (flingerItemList [i].flingerItemData is ShopBirdData) {
								if (((ShopBirdData)flingerItemList [i].flingerItemData).Equals (dataList [itemIndex])) {
										moveToSpecifiedFlinger = true;
										return flingerItemList [i];
								}
						}
				}
				return flingerItemList [flingerItemList.Count - 1];
		}

		/// <summary>
		/// Same lookup as the dog version, for ShopItemData cards.
		/// </summary>
		public  FlingerItem GetFlingerItemById (int itemIndex)
		{
				for (int i = 0; i < flingerItemList.Count; i++) {
						if (flingerItemList [i].flingerItemData is ShopItemData) {
								if (((ShopItemData)flingerItemList [i].flingerItemData).Equals (dataList [itemIndex])) {
										moveToSpecifiedFlinger = true;
										return flingerItemList [i];
								}
						}
				}
				return flingerItemList [flingerItemList.Count - 1];
		}

		/// <summary>
		/// Scrolls the dog list toward currentGoalItemId and pulses that card. For index 4 or more
		/// it springs the panel to the container's x minus (index - 3) * 290; for index 7 that is x
		/// - 1160. If no card is bound to the target yet, the flag stays false and the method calls
		/// itself again 0.1 seconds later.
		/// </summary>
		public void MoveScrollToSpecifiedFlingerDogItemById ()
		{
				try {
						int itemIndex = GetIndexById (this.currentGoalItemId, true);
						FlingerItem flingerItem = null;

						if (itemIndex > prefabItemsCountNew - 1) {
								moveToSpecifiedFlinger = false;
								flingerItem = GetFlingerDogItemById (itemIndex);
								if (flingerItem != null) {
										SpringPanel.Begin (scrollPanel.gameObject, new Vector3 (flingerItem.gameObject.transform.parent.localPosition.x - ((itemIndex - (prefabItemsCountNew - 1)) * cellItemWidth), 0f, 1f), 5f);
								}
						}

						// For indices 0 to 3 the flag keeps its earlier value, which Hide resets
						// to true, so the card is pulsed without any scroll.
						if (moveToSpecifiedFlinger) {
								FlingerItem goalFlingerItem = GetFlingerDogItemById (itemIndex);
								if (goalFlingerItem != null && goalFlingerItem.GetComponent<TweenScale> () != null) {
										goalFlingerItem.GetComponent<TweenScale> ().enabled = true;
								}
								moveToSpecifiedFlinger = false;
						} else {
								Invoke ("MoveScrollToSpecifiedFlingerDogItemById", 0.1f);
						}
				} catch (Exception e) {
						Debug.LogError ("MoveScrollToSpecifiedFlingerDogItemById " + e.Message);
				}
		}

		/// <summary>
		/// The 0.4 second delay gives a freshly built list time to bind its first cards before the
		/// search begins.
		/// </summary>
		public void GoToFlingerDogItem ()
		{
				Invoke ("MoveScrollToSpecifiedFlingerDogItemById", 0.4f);
		}

		/// <summary>
		/// Same scroll and pulse for shop items, but every step depends on flingerItem being set.
		/// That happens only for index 4 and up, so goals at indices 0 to 3 get neither scroll nor
		/// pulse.
		/// </summary>
		public void MoveScrollToSpecifiedFlingerItemById ()
		{
				int itemIndex = GetIndexById (this.currentGoalItemId, false);
				FlingerItem flingerItem = null;

				if (itemIndex > prefabItemsCountNew - 1) {
						moveToSpecifiedFlinger = false;
						flingerItem = GetFlingerItemById (itemIndex);
						if (flingerItem != null) {
								SpringPanel.Begin (scrollPanel.gameObject, new Vector3 (flingerItem.gameObject.transform.parent.localPosition.x - ((itemIndex - (prefabItemsCountNew - 1)) * cellItemWidth), 0, 1), 5);
						}
				}

				if (flingerItem != null) {
						if (moveToSpecifiedFlinger) {
								FlingerItem goalFlingerItem = GetFlingerItemById (itemIndex);
								if (goalFlingerItem != null && goalFlingerItem.GetComponent<TweenScale> () != null) {
										goalFlingerItem.GetComponent<TweenScale> ().enabled = true;
								}
								moveToSpecifiedFlinger = false;
						} else {
								Invoke ("MoveScrollToSpecifiedFlingerItemById", 0.1f);
						}
				}
		}

		/// <summary>
		/// Delayed entry point for the shop-item scroll, 0.4 seconds after the call.
		/// </summary>
		public void GoToFlingerItem ()
		{
				Invoke ("MoveScrollToSpecifiedFlingerItemById", 0.4f);
		}


		/// <summary>
		/// Chest ids are numbers compared as strings. The loop has no break, so the last match
		/// wins; no match gives 0.
		/// </summary>
		public int GetChestIndexById (string id)
		{
				int item = 0;
				for (int i = 0; i < dataList.Count; i++)
				{
						if (dataList [i] is ChestData)
						{
								if (((ChestData)dataList [i]).id.ToString ().Equals (id))
								{
										item = i;
								}
						}
				}
				return item;
		}

		/// <summary>
		/// Same as the other lookups, but returns null instead of throwing when no card is bound.
		/// </summary>
		public  FlingerItem GetFlingerChestItemById (int itemIndex)
		{
				for (int i = 0; i < flingerItemList.Count; i++)
				{
						if (flingerItemList [i].flingerItemData is ChestData)
						{
								if (((ChestData)flingerItemList [i].flingerItemData).Equals (dataList [itemIndex]))
								{
										moveToSpecifiedFlinger = true;
										return flingerItemList [i];
								}
						}
				}
				if (flingerItemList.Count > 0) {
						return flingerItemList [flingerItemList.Count - 1];
				}
				return null;
		}

		/// <summary>
		/// Chest version of the scroll-and-retry loop. It stops without action when the list is
		/// empty and, like the item version, skips goals at indices 0 to 3.
		/// </summary>
		public void MoveScrollToChestFlingerItemById ()
		{
				int itemIndex = this.GetChestIndexById (this.currentGoalItemId);

				FlingerItem flingerItem = null;

				if (itemIndex > prefabItemsCountNew - 1)
				{
						moveToSpecifiedFlinger = false;
						flingerItem = GetFlingerChestItemById (itemIndex);
						if (flingerItem != null)
						{
								SpringPanel.Begin (scrollPanel.gameObject, new Vector3 (flingerItem.gameObject.transform.parent.localPosition.x - ((itemIndex - (prefabItemsCountNew - 1)) * cellItemWidth), 0f, 1f), 5f);
						}
				}

				if (flingerItem != null)
				{
						if (moveToSpecifiedFlinger)
						{
								FlingerItem goalFlingerItem = GetFlingerChestItemById (itemIndex);
								if (goalFlingerItem != null && goalFlingerItem.GetComponent<TweenScale> () != null)
								{
										goalFlingerItem.GetComponent<TweenScale> ().enabled = true;
								}
								moveToSpecifiedFlinger = false;
						}
						else
						{
								Invoke ("MoveScrollToChestFlingerItemById", 0.1f);
						}
				}
		}

		/// <summary>
		/// Delayed entry point used by ScrollToCurrentPack.
		/// </summary>
		public void GoToChestFlingerItem ()
		{
				Invoke ("MoveScrollToChestFlingerItemById", 0.4f);
		}

		/// <summary>
		/// Springs the panel so currentChestFlingerItem sits at the panel's origin. It acts only
		/// when such a card is remembered and lastFlingerItemIndex is past 5.
		/// </summary>
		public void RefreshShopAndRestoreScrollPosition ()
		{
			if ((null != currentChestFlingerItem) && lastFlingerItemIndex > prefabItemsCount - 1) {
				UIPanel panel = scrollPanel.GetComponent<UIPanel> ();
				UIScrollView scrollPanelView = panel.GetComponent<UIScrollView> ();
				// Negating the item's position in panel space gives the panel offset that brings
				// the item to the origin.
				Vector3 constrainOffset = -panel.cachedTransform.InverseTransformPoint (currentChestFlingerItem.transform.position);

				// On an axis the scroll view cannot move along, the panel's current coordinate is
				// kept, so the spring only moves along scrollable axes.
				if (!scrollPanelView.canMoveHorizontally) {
						constrainOffset.x = panel.cachedTransform.localPosition.x;
				} 

				if (!scrollPanelView.canMoveVertically) {
						constrainOffset.y = panel.cachedTransform.localPosition.y;
				}

				SpringPanel.Begin (panel.cachedGameObject, constrainOffset, 6);
			}
		}

		public void SetGridRows (int poolSize)
		{
		}

		/// <summary>
		/// Sets the mode to menu and shows the menu panel, leaving the content panel as it is.
		/// </summary>
		public void ShowShopMenuPanel ()
		{
				if (shopMenuPanel != null) {
						CurrentMode = ShopDialog.ShopMode.menu;
						shopMenuPanel.SetActive (true);
				}
		}

		public void HideShopMenuPanel ()
		{
				if (shopMenuPanel != null) {
						shopMenuPanel.SetActive (false);
				}
		}

		/// <summary>
		/// Tears down the list and returns to the category menu. It destroys the cards, empties
		/// curCategory so UpdateObjects stops rebuilding, and removes the wrap component so the
		/// next ShowShopView starts fresh.
		/// </summary>
		public void BackToMenuPanel ()
		{
				HideBreedingTipDialogIfExists ();
				HidePossibleRewardsDialogIfExists ();
				ClearShopView ();
				curCategory = string.Empty;
				Destroy (WrapContentGO.GetComponent<UIWrapContent> ());

				if (shopMenuPanel != null && shopContentPanel != null) {
						shopContentPanel.SetActive (false);
						shopMenuPanel.SetActive (true);
						CurrentMode = ShopDialog.ShopMode.menu;
				}
		}

		/// <summary>
		/// Re-selects and restyles the sub-tab that matches curCategory. Matching uses Contains
		/// along an if-else chain, so the first constant found in curCategory wins, and a constant
		/// contained in another one must stay below it.
		/// </summary>
		public void SetShopViewByCategory (string category)
		{
				// This chest check stands apart from the chain below, so it runs in addition to
				// whichever branch there matches.
				if (curCategory.Contains (ShopDataManager.CATEGORY_CHEST)) {
						rightDynamicSprite.gameObject.SetActive (false);
				}

				if (curCategory.Contains (ShopDataManager.CATEGORY_ACCESSORIS)) {
						rightDynamicSprite.gameObject.SetActive (false);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_SOFA)) {
						decorSofaBtn.value = true;
						SetDecorSofaToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_ARMCHAIR)) {
						decorArmchairBtn.value = true;
						SetDecorArmchairToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_TABLE)) {
						decorTableBtn.value = true;
						SetDecorTableToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_SHELF)) {
						decorShelfBtn.value = true;
						SetDecorShelfToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_BED)) {
						decorBedBtn.value = true;
						SetDecorBedToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_PICTURE)) {
						decorPictureBtn.value = true;
						SetDecorPictureToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_CARPET)) {
						decorCarpetBtn.value = true;
						// Carpet's style is applied one second later through Invoke, so its tab
						// images change after a delay while the toggle is checked at once.
						Invoke ("SetDecorCarpetToggleStyle", 1);
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECOR_MISC)) {
						decorMiscBtn.value = true;
						SetDecorMiscToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_DECORATION)) {
						decorSofaBtn.value = true;
						SetDecorSofaToggleStyle ();
						ShowDecorButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_THEME_FLOOR)) {
						themeFloorBtn.value = true;
						SetThemeFloorToggleStyle ();
						ShowThemeButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_THEME_WALL)) {
						themeWallBtn.value = true;
						SetThemeWallToggleStyle ();
						ShowThemeButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_THEME)) {
						themeFloorBtn.value = true;
						SetThemeFloorToggleStyle ();
						ShowThemeButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_ALL_BIRDS)) {
						dogAllBtn.value = true;
						// The All dogs branch calls SetDogAllCategory, which also rebuilds the
						// list through ShowShopView.
						SetDogAllCategory ();
						ShowDogButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_MOLOSSER_BIRDS)) {
						dogSportingBtn.value = true;
						SetDogSportingToggleStyle ();
						ShowDogButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_HERDING_BIRDS)) {
						dogHerdingBtn.value = true;
						SetDogHerdingToggleStyle ();
						ShowDogButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_HOUND_BIRDS)) {
						dogHoundBtn.value = true;
						SetDogHoundsToggleStyle ();
						ShowDogButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_TERRIER_BIRDS)) {
						dogTerriersBtn.value = true;
						SetDogTerriersToggleStyle ();
						ShowDogButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.CATEGORY_TOY_BIRDS)) {
						dogToyBtn.value = true;
						SetDogToyToggleStyle ();
						ShowDogButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.INVENTORY_BIRDS)) {
						birdToggle.value = true;
						SetInventoryPetsToggleStyle ();
						ShowInventoryButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.INVENTORY_ITEMS)) {
						itemToggle.value = true;
						SetInventoryItemsToggleStyle ();
						ShowInventoryButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.INVENTORY_FLOORS)) {
						inventoryFloorBtn.value = true;
						SetInventoryFloorToggleStyle ();
						ShowInventoryButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				} else if (curCategory.Contains (ShopDataManager.INVENTORY_WALLS)) {
						inventoryWallBtn.value = true;
						SetInventoryWallToggleStyle ();
						ShowInventoryButtonsContainer ();
						rightDynamicSprite.gameObject.SetActive (true);
				}
		}

		/// <summary>
		/// Central rebuild for any category. It empties the list, removes the old wrap component,
		/// closes the tip and rewards popups and switches to content mode before fetching data. The
		/// optional id is passed on to InitShopView.
		/// </summary>
		public void ShowShopView (string category, string id = "")
		{
				ClearShopView ();
				Destroy (WrapContentGO.GetComponent<UIWrapContent> ());
				HideBreedingTipDialogIfExists ();
				HidePossibleRewardsDialogIfExists ();
				CurrentMode = ShopDialog.ShopMode.content;
				curCategory = category;
				if (shopMenuPanel != null && shopContentPanel != null) {
						shopContentPanel.SetActive (true);
						shopMenuPanel.SetActive (false);

						IList<FlingerItemData> flingerItemDataList = ShopDataManager.GetInstance ().GetList (category);
						// A null list from ShopDataManager closes the whole dialog instead of
						// showing an empty one.
						if (flingerItemDataList == null) {
								Hide ();
								return;
						}
						// Clears AssetManager's pending download list before the new cards are
						// created.
						AssetManager.GetInstance ().ClearDownloadDataList ();
						InitShopView (flingerItemDataList, id);

						// CATEGORY_ALL_BIRDS is passed as a constant, so the dog capacity badge is
						// filled and shown for every category here. SetShopTitle then hides it in
						// each non-dog branch.
						ShowDogCardCapacity (flingerItemDataList.Count, ShopDataManager.CATEGORY_ALL_BIRDS);

						SetShopTitle (category);
						// Inventory lists update capacity. For the items key, the count is the
						// full inventory item list rather than the number of entries on screen.
						if (curCategory.Contains (ShopDataManager.CATEGORY_INVENTORY)) {
								int count;

								if (curCategory.Equals (ShopDataManager.INVENTORY_ITEMS)) {
										count = InventoryManager.GetInstance ().GetInventoryItemsList ().Count;
								} else {
										count = flingerItemDataList.Count;
								}

								SetCapacity (count, curCategory);
						} else if(curCategory.Contains(ShopDataManager.CATEGORY_ACCESSORIS)) {
								// Accessories have no sub-tabs, so the side strip is hidden.
								rightDynamicSprite.gameObject.SetActive (false);
						}

						// Only the exact search key shows the search box; every other category
						// shows the category banner.
						if (curCategory.Equals(ShopDataManager.CATEGORY_SEARCH))
						{
								searchContainer.SetActive(true);
								curCategoryBg.gameObject.SetActive(false);
						}
						else
						{
								searchContainer.SetActive(false);
								curCategoryBg.gameObject.SetActive(true);
						}
				}
				// Runs even when the panels are missing, so the draggable panel recomputes its
				// bounds for whatever content exists.
				shopDraggablePanel.Refresh ();

				EnableStaticWidgets ();
		}

		public void EnableStaticWidgets ()
		{
		}

		public void DisableStaticWidgets ()
		{
		}

		public void SetCapacity (int curCount, string category)
		{
		}

		// Shows bird capacity in SHOP
		public void ShowDogCardCapacity (int curCount, string category)
		{
				// Shows unlocked-and-owned dogs against all shop dogs, for example 12/40. Any
				// other category key leaves the badge as it was.
				if (category.Equals (ShopDataManager.CATEGORY_ALL_BIRDS)) {
						int readyPetsCount = ShopDataManager.GetInstance ().GetUnlockedAndOwnedPetsCount ();
						int petsCount = ShopDataManager.GetInstance ().allShopBirds.Count;
						capacity.text = readyPetsCount + "/" + petsCount;
						capacityBg.gameObject.SetActive (true);
				}
		}

		public void HideDogCardCapacity ()
		{
				capacityBg.gameObject.SetActive (false);
		}

		/// <summary>
		/// Coins and bones share one slot: after either call, exactly one of the two buttons is
		/// visible.
		/// </summary>
		public void ShowCoinButton ()
		{
				shopPanelBoneButton.gameObject.SetActive (false);
				shopPanelCoinButton.gameObject.SetActive (true);
		}

		public void ShowBoneButton ()
		{
				shopPanelBoneButton.gameObject.SetActive (true);
				shopPanelCoinButton.gameObject.SetActive (false);
		}

		/// <summary>
		/// Sets the banner text and chooses which sub-tab row shows. It first hides both inventory
		/// toggles and all four rows, then each branch turns back on only what its category needs.
		/// </summary>
		public void SetShopTitle (string category)
		{
				this.birdToggle.gameObject.SetActive (false);
				this.itemToggle.gameObject.SetActive (false);
				HideDecorButtonsContainer ();
				HideThemeButtonsContainer ();
				HideInventoryButtonsContainer ();
				HideDogButtonsContainer ();
				// For the featured list, the badge on the shop button is cleared once the cached
				// shop JSON exists and its stored version matches the config's shopItemsVersion.
				// Otherwise, at or above FEATURED_BUTTON_LEVEL, that badge and the dialog's
				// featured icon are shown with a punch animation. Both are skipped while viewing a
				// friend.
				if (category.Equals (ShopDataManager.CATEGORY_NEW)) {
						HideDogCardCapacity ();
						curCategoryLabel.text = StringsConstants.featured;
						int shopItemsVersion = PreferenceManager.getInstance ().GetShopItemsVersion ();
						if (System.IO.File.Exists (ShopDataManager.PATH_JSON_CACHE) && shopItemsVersion == DataManager.GetInstanse ().userData.configData.shopItemsVersion) {
								if ((this.gameScene != null) && Global.currentViewMode != Global.ViewMode.viewModeFriend) {
										gameScene.shopInfoSprite.gameObject.SetActive (false);
										gameScene.ShopDialogScript.featuredIcon.gameObject.SetActive (false);
								}
						} else if ((this.gameScene != null) && Global.currentViewMode != Global.ViewMode.viewModeFriend && DataManager.GetInstanse ().userData.level >= UtilConstants.FEATURED_BUTTON_LEVEL) {
								gameScene.shopInfoSprite.gameObject.SetActive (true);
								Util.PunchScaleGO (gameScene.shopInfoSpriteLabel.gameObject);
								gameScene.ShopDialogScript.featuredIcon.gameObject.SetActive (true);
								Util.PunchScaleGO (featuredIconLabel.gameObject);
						}
						curCategoryLabel.gameObject.SetActive (true);
				} else if (category.Contains (ShopDataManager.CATEGORY_BIRDS)) {
						curCategoryLabel.text = StringsConstants.dogs;
						curCategoryLabel.gameObject.SetActive (true);
						ShowDogButtonsContainer ();
				} else if (category.Equals (ShopDataManager.CATEGORY_SEARCH)) {
						HideDogCardCapacity ();
						curCategoryLabel.text = StringsConstants.search;
						curCategoryLabel.gameObject.SetActive (false);
				} else if (category.Contains (ShopDataManager.CATEGORY_DECORATION)) {
						HideDogCardCapacity ();
						curCategoryLabel.text = StringsConstants.decorations;
						ShowDecorButtonsContainer ();
						curCategoryLabel.gameObject.SetActive (true);
				} else if (category.Equals (ShopDataManager.CATEGORY_ACCESSORIS)) {
						HideDogCardCapacity ();
						curCategoryLabel.text = StringsConstants.accessories;
						curCategoryLabel.gameObject.SetActive (true);
				} else if (category.Contains (ShopDataManager.CATEGORY_THEME)) {
						HideDogCardCapacity ();
						curCategoryLabel.text = StringsConstants.theme;
						curCategoryLabel.gameObject.SetActive (true);
						ShowThemeButtonsContainer ();
				} else if (category.Contains (ShopDataManager.CATEGORY_INVENTORY)) {
						HideDogCardCapacity ();
						curCategoryLabel.text = StringsConstants.inventory;
						ShowInventoryButtonsContainer ();
						this.itemToggle.gameObject.SetActive (true);
						curCategoryLabel.gameObject.SetActive (true);
				} else if (category.Contains (ShopDataManager.CATEGORY_CHEST)) {
						HideDogCardCapacity ();
						curCategoryLabel.text = StringsConstants.chests;
						curCategoryLabel.gameObject.SetActive (true);
				}
		}

		/// <summary>
		/// The four sub-tab rows are switched only through these helpers, which SetShopTitle,
		/// SetShopViewByCategory and ResetViews call.
		/// </summary>
		public void ShowThemeButtonsContainer ()
		{
				themebuttonsContainer.SetActive (true);
		}

		public void HideThemeButtonsContainer ()
		{
				themebuttonsContainer.SetActive (false);
		}

		public void ShowDecorButtonsContainer ()
		{
				DecorButtonsContainer.SetActive (true);
		}

		public void HideDecorButtonsContainer ()
		{
				DecorButtonsContainer.SetActive (false);
		}

		public void ShowDogButtonsContainer ()
		{
				DogButtonsContainer.SetActive (true);
		}

		public void HideDogButtonsContainer ()
		{
				DogButtonsContainer.SetActive (false);
		}

		public void ShowInventoryButtonsContainer ()
		{
				inventoryButtonsContainer.SetActive (true);
		}

		public void HideInventoryButtonsContainer ()
		{
				inventoryButtonsContainer.SetActive (false);
		}

		/// <summary>
		/// Rebuilds the current category so that a removed entry disappears.
		/// </summary>
		public void RemoveInventoryItem ()
		{
				ShowShopView (curCategory);
		}

		/// <summary>
		/// Called after a stacked inventory item leaves the inventory; the count is read before
		/// removal. Above one, the card keeps its slot, is rebound to the next item with that id,
		/// and its counter shows the count after removal, for example 3 becomes 2. At one, the
		/// whole list is rebuilt.
		/// </summary>
		public void RemoveItem ()
		{
				ItemData data = (ItemData)currentInventoryItem.flingerItemData;
				int count = InventoryManager.GetInstance ().getItemsCountByItemId (data.itemId);
				InventoryManager.GetInstance ().RemoveItemFromMap (data);
				if (count > 1) {
						FlingerItemData item = currentInventoryItem.flingerItemData;
						currentInventoryItem.flingerItemData = InventoryManager.GetInstance ().GetFirstItemDataByItemId (data.itemId);
						// The new data replaces the old entry at the same index in dataList, so a
						// later rebind of that slot shows the new data.
						dataList [dataList.IndexOf (item)] = currentInventoryItem.flingerItemData;
						currentInventoryItem.counterLabel.text = InventoryManager.GetInstance ().getItemsCountByItemId (data.itemId).ToString ();
				} else {
						RemoveInventoryItem ();
				}

				// Shows the empty placeholder once the last entry is gone.
				if (dataList.Count == 0)
				{
						this.emptyItemBg.gameObject.SetActive(true);
						this.emptyItemsLabel.text = StringsConstants.no_items_shop;
				}

				SetCapacity (InventoryManager.GetInstance ().GetInventoryItemsList ().Count, curCategory);
		}

		/// <summary>
		/// Dogs are not stacked, so removing one always rebuilds the list.
		/// </summary>
		public void RemoveBird ()
		{
				RemoveInventoryItem ();

				if (dataList.Count == 0)
				{
						this.emptyItemBg.gameObject.SetActive(true);
						this.emptyItemsLabel.text = StringsConstants.no_items_shop;
				}

				SetCapacity (InventoryManager.GetInstance ().GetInventoryCreatureList ().Count, curCategory);
		}

		/// <summary>
		/// Theme-part version of RemoveItem, using the model count, map and lookup; it follows the
		/// same read, remove and rebind steps.
		/// </summary>
		public void RemoveThemeModel ()
		{
				ThemeData data = (ThemeData)currentInventoryItem.flingerItemData;
				int count = InventoryManager.GetInstance ().getModelCountById (data.themeId);
				InventoryManager.GetInstance ().RemoveModelFromMap (data);
				if (count > 1) {
						FlingerItemData item = currentInventoryItem.flingerItemData;
						currentInventoryItem.flingerItemData = InventoryManager.GetInstance ().GetFirstThemeModelDataByItemId (data.themeId);
						dataList [dataList.IndexOf (item)] = currentInventoryItem.flingerItemData;
						currentInventoryItem.counterLabel.text = InventoryManager.GetInstance ().getModelCountById (data.themeId).ToString ();
				} else {
						RemoveInventoryItem ();
				}

				if (dataList.Count == 0)
				{
						this.emptyItemBg.gameObject.SetActive(true);
						this.emptyItemsLabel.text = StringsConstants.no_items_shop;
				}

				SetCapacity (InventoryManager.GetInstance ().GetInventoryModels ().Count, curCategory);
		}

		/// <summary>
		/// Wall version of the same pattern.
		/// </summary>
		public void RemoveThemeWall ()
		{
				ThemeData data = (ThemeData)currentInventoryItem.flingerItemData;
				int count = InventoryManager.GetInstance ().getWallCountById (data.themeId);
				InventoryManager.GetInstance ().RemoveWallFromMap (data);
				if (count > 1) {
						FlingerItemData item = currentInventoryItem.flingerItemData;
						currentInventoryItem.flingerItemData = InventoryManager.GetInstance ().GetFirstThemeWallDataByItemId (data.themeId);
						dataList [dataList.IndexOf (item)] = currentInventoryItem.flingerItemData;
						currentInventoryItem.counterLabel.text = InventoryManager.GetInstance ().getWallCountById (data.themeId).ToString ();
				} else {
						RemoveInventoryItem ();
				}

				if (dataList.Count == 0)
				{
						this.emptyItemBg.gameObject.SetActive(true);
						this.emptyItemsLabel.text = StringsConstants.no_items_shop;
				}

				SetCapacity (InventoryManager.GetInstance ().GetInventoryWalls ().Count, curCategory);
		}

		/// <summary>
		/// Floor version of the same pattern.
		/// </summary>
		public void RemoveThemeFloor ()
		{
				ThemeData data = (ThemeData)currentInventoryItem.flingerItemData;
				int count = InventoryManager.GetInstance ().getFloorCountById (data.themeId);
				InventoryManager.GetInstance ().RemoveFloorFromMap (data);
				if (count > 1) {
						FlingerItemData item = currentInventoryItem.flingerItemData;
						currentInventoryItem.flingerItemData = InventoryManager.GetInstance ().GetFirstThemeFloorDataByItemId (data.themeId);
						dataList [dataList.IndexOf (item)] = currentInventoryItem.flingerItemData;
						currentInventoryItem.counterLabel.text = InventoryManager.GetInstance ().getFloorCountById (data.themeId).ToString ();
				} else {
						RemoveInventoryItem ();
				}

				if (dataList.Count == 0)
				{
						this.emptyItemBg.gameObject.SetActive(true);
						this.emptyItemsLabel.text = StringsConstants.no_items_shop;
				}

				SetCapacity (InventoryManager.GetInstance ().GetInventoryFloors ().Count, curCategory);
		}

		/// <summary>
		/// Ceiling version of the same pattern.
		/// </summary>
		public void RemoveThemeCeiling ()
		{
				ThemeData data = (ThemeData)currentInventoryItem.flingerItemData;
				int count = InventoryManager.GetInstance ().getCeilingCountById (data.themeId);
				InventoryManager.GetInstance ().RemoveCeilingFromMap (data);
				if (count > 1) {
						FlingerItemData item = currentInventoryItem.flingerItemData;
						currentInventoryItem.flingerItemData = InventoryManager.GetInstance ().GetFirstThemeCeilingDataByItemId (data.themeId);
						dataList [dataList.IndexOf (item)] = currentInventoryItem.flingerItemData;
						currentInventoryItem.counterLabel.text = InventoryManager.GetInstance ().getCeilingCountById (data.themeId).ToString ();
				} else {
						RemoveInventoryItem ();
				}

				if (dataList.Count == 0)
				{
						this.emptyItemBg.gameObject.SetActive(true);
						this.emptyItemsLabel.text = StringsConstants.no_items_shop;
				}

				SetCapacity (InventoryManager.GetInstance ().GetInventoryCeilings ().Count, curCategory);
		}
			
		/// <summary>
		/// Copies the coin, feather and bone totals from userData into the three counters.
		/// </summary>
		public void UpdateShopCurrencyLabels ()
		{
				this.shopPanelCoinLabel.text = DataManager.GetInstanse ().userData.coin.ToString ();
				this.shopPanelFeatherLabel.text = DataManager.GetInstanse ().userData.feather.ToString ();
				this.shopPanelBoneLabel.text = DataManager.GetInstanse ().userData.bone.ToString ();
		}

		/// <summary>
		/// Hooks Hide to the close button, opens through the base class, then refreshes the
		/// currency counters and the localized menu texts. NGUI's EventDelegate.Add skips a
		/// callback already in the list, so repeated opens do not stack Hide.
		/// </summary>
		public override void Show ()
		{
				EventDelegate.Add (closeBtn.onClick, Hide);
				base.Show ();
				UpdateShopCurrencyLabels ();
				this.shopTitle.text = StringsConstants.shop_title.ToUpper ();
				this.featuredLabel.text = StringsConstants.featured;
				this.dogsLabel.text = StringsConstants.dogs;
				this.accessoriesLabel.text = StringsConstants.accessories;
				this.decorLabel.text = StringsConstants.decorations;
				this.roomLabel.text = StringsConstants.theme;
				this.inventoryLabel.text = StringsConstants.inventories;
				this.chestsLabel.text = StringsConstants.packs;
				this.searchLabel.text = StringsConstants.search;
				this.searchButtonLabel.text = StringsConstants.search;
				this.backLabel.text = StringsConstants.back;
				this.goToShopLabel.text = StringsConstants.go_to_shop;
		}

		/// <summary>
		/// Resets the shop before closing. The dog sub-tabs are unchecked, BackToMenuPanel tears
		/// down the list and empties curCategory, and the popups are closed. The level-up target is
		/// dropped and the scroll flag is set back to true so the next early-index highlight works.
		/// </summary>
		public override void Hide ()
		{
				DisableStateOfNone ();
				EnableShopTouches ();

				BackToMenuPanel ();
				HideBreedingTipDialogIfExists ();
				HidePossibleRewardsDialogIfExists ();
				comeToGameObject = null;
				moveToSpecifiedFlinger = true;
				base.Hide ();
		}

		public void HideBreedingTipDialogIfExists ()
		{
				this.gameScene = GameScene.instance;
				if (this.gameScene.breedingTipPopupDialog != null) {
				}
		}

		/// <summary>
		/// Refreshes gameScene from GameScene.instance, then asks DialogManager to close the
		/// possible-rewards popup when the scene has one.
		/// </summary>
		public void HidePossibleRewardsDialogIfExists ()
		{
				this.gameScene = GameScene.instance;
				if (this.gameScene.possibleContentDialog != null) {
						DialogManager.GetInstance ().HidePossibleRewardDialog ();
				}
		}

		/// <summary>
		/// Destroys every child of the list container, including all pooled cards. flingerItemList
		/// keeps references to them until CreateShopItems clears it, and those references then
		/// compare equal to null.
		/// </summary>
		public void ClearShopView ()
		{
				NGUITools.DestroyChildren (WrapContentGO.transform);
		}

		/// <summary>
		/// Rebuilds the list for curCategory; while the menu shows, that passes the empty key to
		/// ShowShopView.
		/// </summary>
		public void RefreshShopView ()
		{
				ShowShopView (curCategory);
		}

		public void DisableShopTouches ()
		{
		}

		public void EnableShopTouches ()
		{
		}

		public override void Update ()
		{
				base.Update ();
		}
}
