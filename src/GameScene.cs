using System.Collections;
using System.Collections.Generic;
using data;
using manager;
using MiniJSON;
using UnityEngine;
using util;

/// <summary>
/// The game scene's script, on its main camera: the rooms, the dogs and the HUD.
/// </summary>
[RequireComponent(typeof(InputController))]
[RequireComponent(typeof(DialogQueueManager))]
[RequireComponent(typeof(TutorialManager))]
[RequireComponent(typeof(TutorialGuideManager))]
[RequireComponent(typeof(GestureTutorialManager))]
[RequireComponent(typeof(ZoomController))]
[RequireComponent(typeof(LookAtCam))]
[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(FoodDelivery))]
public class GameScene : MonoBehaviour
{
	public static GameScene instance;

	/// <summary>
	/// The HUD's buttons down the left side that come and go.
	/// </summary>
	public enum LeftButtons
	{
		NewDog
	}

	// HUD
	public UILabel coinsLabel;
	public UILabel feathersLabel;
	public UILabel foodLabel;
	public UILabel boneLabel;
	public UILabel levelLabel;
	public UILabel expLabel;
	public UILabel cageNameLabel;
	public UISprite shopInfoSprite;
	public UILabel shopInfoSpriteLabel;
	public UISprite newsInfoBg;
	public GameObject questsBtn;
	public GameObject newDogBtn;
	public UITable leftButtonsTable;
	public GameObject specialOfferBtn;
	public GameObject chatButton;
	public UIButton settingsBtn;
	public OvenButton ovenButton;
	public DogMoodProgress dogMoodProgress;
	// Reads the finger's swipes into gestures for the dog in play
	public SwipeManager swipeManager;
	// The camera's rotate buttons and the full-screen button, shown again when the prize carousel closes
	public GameObject cameraRotateButtonsContainer;
	public UIButton fullScreenBtn;

	// Sounds
	public AudioSource musicSource;
	public AudioSource clickSoundSource;
	public AudioSource cleanSoundSource;
	public AudioSource eggHatchSoundSource;
	public AudioSource wheelSource;
	public AudioSource dialogSoundSource;

	// Dialogs
	public AlertDialog alertDialogScript;
	public ShopDialog ShopDialogScript;
	public DogInfoNewDialog dogInfoNewDialog;
	public MenuDialog menuDialogScript;
	public RoomMenuDialog roomMenuDialogScript;
	public QuestStoryDialog questStoryDialog;
	public QuestCompleteDialog questCompleteDialogScript;
	public TutorialBubble tutorialBubbleScript;
	public SemiDialog tutorialDialogScript;
	public BirdListDialog birdListDialog;
	public BirdInfoDialog birdInfoDialog;
	public BirdBuyDialog birdBuyDialogScript;
	public BuyFeathersDialog buyFeathersDialog;
	public BuyCoinsDialog buyCoinsDialogScript;
	public LevelUpDialog levelUpDialogScript;
	public RateDialog rateDialogScript;
	public RenameBird renameBirdScript;
	public RenameCage renameCageScript;
	public Rename renameUserScript;
	public DogNewDialog dogNewDialog;
	public LanguagesSelectDialog languagesSelectDialog;
	public SupportDialog supportDialog;
	public DogCollectedDialog dogCollectedDialog;
	public FriendInfoDialog friendInfoDialog;
	public SettingsDialog settingsDialog;
	public FoodDeliveryDialog foodDeliveryDialog;
	public AlmanacDialog almanacDialog;
	public PrologueDialog prologueDialog;
	public AvatarSelectDialog avatarSelectDialog;
	public SpecialBundlesDialog specialBundlesDialogScript;
	public FacebookInviteDialog facebookInviteDialog;
	public NewsDialog newsDialog;
	public TutorialDialogDynamic tutorialDialogDynamic;
	public FriendsBirdDialog friendsBirdDialogScript;
	public RoomUpgradeDialog roomUpgradeDialog;
	public GiftClaimDialog giftClaimDialog;
	public CagesDialog cagesDialogScript;
	public CagesSwitchDialog cagesSwitchDialogScript;
	public CarouselDialog carouselDialog;
	public PossibleContentDialog possibleContentDialog;
	public BreedingTipPopupDialog breedingTipPopupDialog;
	public ItemBuyDialog itemBuyDialogScript;
	public ItemPropertiesDialog itemPropertiesDialogScript;
	public ItemConfirmDialog itemConfirmDialogScript;
	public FriendsDialog friendsDialogScript;
	public ChatDialog chatScript;
	public BirdDialog birdDialogScript;
	public GiftInfoDialog giftInfoDialog;
	public GiftDialog giftDialogScript;
	public GoalCompleteDialog goalCompleteDialogScript;
	public CardDialog cardDialog;
	public NestControlProperties nestPropetiesDialogScript;
	public PackDialog packDialog;
	public HelpDialog helpDialog;
	public GoalsDialog goalsDialogScript;
	public BreedCompleteDialog breedCompletedScript;
	public Dialog allCleanDialogScript;
	public Dialog producerItemDialog;
	public Loading loadingDialog;
	public Loading loadingDialogDynamic;
	public LoadingBlack loadingBlackDialog;
	public RouletteEggDialog rouletteEggDialogScript;
	public DailyRewardDialog dailyRewardDialog;
	public WheelSelectDialog wheelSelectDialog;
	public NewDogDialog newDogDialog;

	/// <summary>
	/// The brown of the dialogs' texts.
	/// </summary>
	public Color textBrownColor = new Color(0.42f, 0.26f, 0.13f, 1f);

	public CageUpgradeDialog cageUpgradeDialog;

	// The main UI panel, and the HUD's coin and diamond icons that the flying currency lands on
	public UIPanel mainUIPnael;
	public UISprite currencyCoinImage;
	public UISprite currencyDiamondImage;

	/// <summary>
	/// The index of the wall the pointer is over (set by Wall).
	/// </summary>
	public static int wallMouseOver;

	/// <summary>
	/// The main view's camera presets, one facing each wall: positions around the room's centre at
	/// the height a pinch zooms out to (ZoomController's zoomMin), and their rotations (Euler
	/// angles) looking down at the centre.
	/// </summary>
	public Vector3[] cameraP = { new Vector3(0f, 2.5f, -4.33f), new Vector3(4.33f, 2.5f, 0f), new Vector3(0f, 2.5f, 4.33f), new Vector3(-4.33f, 2.5f, 0f) };
	public Vector3[] cameraR = { new Vector3(30f, 0f, 0f), new Vector3(30f, 270f, 0f), new Vector3(30f, 180f, 0f), new Vector3(30f, 90f, 0f) };
	public int cameraIndex;

	/// <summary>
	/// True while the camera shows the main view from a preset (not zoomed in, not in a close-up).
	/// </summary>
	public bool showMainViewFlag = true;

	/// <summary>
	/// The items in the room that the dogs use (feeders, TVs, furniture).
	/// </summary>
	public readonly List<ItemController> roomItems = new List<ItemController>();

	private const string GIFT_BOX = "gift_box";
	private const string ANIMATE_COIN_PREFAB_PATH = "Prefabs/AnimateCoinPrefab";
	// The item kinds the dogs use, by their subcategory
	private const string ITEM_FEEDER = "food";
	private const string ITEM_TV = "tv";
	private const string ITEM_SOFA = "sofa";
	private const string ITEM_BED = "bed";

	public CurrencyCollectorFactory currencyCollectorFactory;

	/// <summary>
	/// The room's nest, where dogs breed.
	/// </summary>
	public Nest nest;

	/// <summary>
	/// Stands for a dog's model; each dog of the room is a copy of it.
	/// </summary>
	public GameObject dogPrefab;
	public RuntimeAnimatorController dogRunTimeAnimatorController;

	public Dialog lastDialog { get; set; }
	public bool isExpPopupOpened { get; set; }
	public bool isTutorialGuideOpen { get; set; }
	public int birdcounter { get; set; }

	private readonly List<Timer> updateables = new List<Timer>();

	/// <summary>
	/// The index of the visited friend's room in his list.
	/// </summary>
	private int friendCageIndex;

	private void Awake()
	{
		instance = this;
		// The scene keeps its dialogs closed until they are shown.
		foreach (MonoBehaviour dialog in GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (dialog is Dialog || dialog is SemiDialog)
			{
				dialog.gameObject.SetActive(false);
			}
		}
	}

	private void Start()
	{
		// The tips screen covers the room while it is placed.
		DialogManager.GetInstance().ShowLoadingBlackScreen();
		// The shop's data, which the quests button and the breed tab wait for.
		ShopDataManager.GetInstance();
		SetCameraPosition(cameraP[cameraIndex], cameraR[cameraIndex]);
		SoundManager.getInstance().PlayGameMusic(musicSource);
		UserData userData = DataManager.GetInstanse().userData;
		SetCoins(userData.coin);
		SetFeathers(userData.feather);
		SetFood(userData.food);
		SetBone(userData.bone);
		setExp(userData.experience, userData.configData.leveling[userData.level], userData.configData.leveling[userData.level - 1], userData.level);
		// The dogs of an earlier game scene went with it.
		DataManager.GetInstanse().birdObjects.Clear();
		PlaceDogs();
		QuestsBreedManager.GetInstance().ResumeBreeding();
		menuDialogScript.SetCageButtonMode();
		menuDialogScript.SetFriendButtonMode();
		menuDialogScript.BlockButtonsByLevel();
		QuestsManager.GetInstance().GetUserQuests();
		FoodDelivery.instance.Init();
		GoalManager.getInstance().LoadGoals();
		InitNewDogSale();
		DialogManager.GetInstance().ShowFirstDialogsInGame();
		// The player's special offers open from their own button, once the shop data is there.
		if (SpecialOfferManager.GetInstance().OfferExists())
		{
			SpecialOfferManager.GetInstance().ShowSpecialOfferButton();
		}
		StartCoroutine(HideLoadingBlackScreen());
	}

	/// <summary>
	/// The placed room's objects start in the next frame; the tips screen goes then.
	/// </summary>
	private IEnumerator HideLoadingBlackScreen()
	{
		yield return null;
		DialogManager.GetInstance().HideLoadingBlackScreen();
	}

	private void Update()
	{
		foreach (Timer timer in updateables.ToArray())
		{
			timer.Update();
		}
	}

	public void SetCoins(int coins)
	{
		coinsLabel.text = coins.ToString();
		// Every HUD refresh sets the coins; the shop panel shows all three currencies from the user data.
		ShopDialogScript.UpdateShopCurrencyLabels();
	}

	public void SetFeathers(int feathers)
	{
		feathersLabel.text = feathers.ToString();
	}

	public void SetFood(int food)
	{
		foodLabel.text = food.ToString();
	}

	public void SetBone(int bones)
	{
		boneLabel.text = bones.ToString();
	}

	/// <summary>
	/// Shows the level and the experience gained within it, e.g. "40/100".
	/// </summary>
	public void setExp(long experience, int nextLevelExp, int prevLevelExp, int level)
	{
		levelLabel.text = level.ToString();
		expLabel.text = (experience - prevLevelExp) + "/" + (nextLevelExp - prevLevelExp);
	}

	public void LeftButtonsUpdateState(LeftButtons button, bool visible)
	{
		if (button == LeftButtons.NewDog)
		{
			newDogBtn.SetActive(visible);
		}
	}

	/// <summary>
	/// Lines the HUD's buttons up again after one came or went.
	/// </summary>
	public void RepositionTables()
	{
		leftButtonsTable.Reposition();
	}

	/// <summary>
	/// The index of the camera preset nearest to where the main camera is now.
	/// </summary>
	public int GetClosestCameraPreset()
	{
		int closest = 0;
		for (int i = 1; i < cameraP.Length; i++)
		{
			if (Vector3.Distance(transform.position, cameraP[i]) < Vector3.Distance(transform.position, cameraP[closest]))
			{
				closest = i;
			}
		}
		return closest;
	}

	/// <summary>
	/// Puts the main camera (this object) at a position with a rotation given as Euler angles.
	/// </summary>
	public void SetCameraPosition(Vector3 position, Vector3 rotation)
	{
		transform.position = position;
		transform.rotation = Quaternion.Euler(rotation);
	}

	/// <summary>
	/// The HUD's rotate buttons: the camera moves to the next preset to the left or to the right.
	/// </summary>
	public void RotateLeftBtnPressed()
	{
		RotateCamera(cameraP.Length - 1);
	}

	public void RotateRightBtnPressed()
	{
		RotateCamera(1);
	}

	private void RotateCamera(int step)
	{
		cameraIndex = (cameraIndex + step) % cameraP.Length;
		SetCameraPosition(cameraP[cameraIndex], cameraR[cameraIndex]);
	}

	public void AddUpdateable(Timer timer)
	{
		if (!updateables.Contains(timer))
		{
			updateables.Add(timer);
		}
	}

	public void RemoveUpdateable(Timer timer)
	{
		updateables.Remove(timer);
	}

	public void RunOnMainThread(GlobalScene.Runnable runnable)
	{
		GlobalScene.instance.RunOnMainThread(runnable);
	}

	public void QuitApplication()
	{
		GlobalScene.instance.QuitApplication();
	}

	/// <summary>
	/// Puts a dog object in the room for each of the current cage's dogs that is at home, and its items.
	/// </summary>
	private void PlaceDogs()
	{
		PlaceDogs(DataManager.GetInstanse().GetUserCurCage());
	}

	private void PlaceDogs(CageData cage)
	{
		cageNameLabel.text = cage.name;
		HttpClientManager.getInstance().userCageId = cage.userCageId;
		currencyCollectorFactory.InitFactory();
		foreach (BirdData dogData in cage.birdDataList)
		{
			if (!dogData.inQuest && !dogData.inDailyQuest)
			{
				GameObject dog = AddDog(dogData);
				// A puppy in the nursery waits in the nest's basket.
				if (dogData.isBusket)
				{
					nest.BirdFromShopDownloadSuccess(dog);
				}
			}
		}
		foreach (ItemData itemData in cage.itemDataList)
		{
			AddItem(itemData);
		}
	}

	/// <summary>
	/// Puts an item of the current room in the scene.
	/// </summary>
	public void AddItem(ItemData itemData)
	{
		// Each kind of item is its own controller. The item's model is art this project does not
		// have: a blank object at the kind's spot, with the points the dogs use and a collider for taps.
		GameObject itemObject = new GameObject("Item " + itemData.userItemId);
		itemObject.AddComponent<BoxCollider>();
		ItemController controller;
		if (itemData.subCategory == ITEM_FEEDER)
		{
			itemObject.transform.position = new Vector3(1.5f, 0f, 1.5f);
			AddItemPoint(itemObject, "eat point", new Vector3(0f, 0f, -0.2f), 180f);
			AddItemPoint(itemObject, "eat point", new Vector3(-0.2f, 0f, 0f), 270f);
			controller = itemObject.AddComponent<item.FeederItem>();
		}
		else if (itemData.subCategory == ITEM_TV)
		{
			itemObject.transform.position = new Vector3(-2f, 0f, 2.5f);
			AddItemPoint(itemObject, "watch point", new Vector3(0f, 0f, -1.5f), 0f).AddComponent<DecorInteractionPoint>();
			TVItem tv = itemObject.AddComponent<TVItem>();
			tv.screen = AddItemPoint(itemObject, "screen", new Vector3(0f, 0.5f, 0f), 180f).AddComponent<UITexture>();
			tv.watchTarget = tv.screen.transform;
			controller = tv;
		}
		else if (itemData.subCategory == ITEM_SOFA || itemData.subCategory == ITEM_BED)
		{
			itemObject.transform.position = new Vector3(2f, 0f, -2f);
			AddItemPoint(itemObject, "lie point", new Vector3(0f, 0.4f, 0f), 315f).AddComponent<DecorInteractionPoint>();
			controller = itemObject.AddComponent<JumpableItem>();
		}
		else
		{
			controller = itemObject.AddComponent<ItemController>();
		}
		controller.itemData = itemData;
		roomItems.Add(controller);
	}

	private GameObject AddItemPoint(GameObject itemObject, string name, Vector3 localPosition, float rotation)
	{
		GameObject point = new GameObject(name);
		point.transform.SetParent(itemObject.transform);
		point.transform.localPosition = localPosition;
		point.transform.rotation = Quaternion.Euler(0f, rotation, 0f);
		return point;
	}

	public ItemController GetItemById(string userItemId)
	{
		return roomItems.Find(item => item.itemData.userItemId == userItemId);
	}

	/// <summary>
	/// Takes an item out of the scene (its data stays with its room).
	/// </summary>
	public void removeItemById(string userItemId)
	{
		ItemController item = GetItemById(userItemId);
		if (item != null)
		{
			roomItems.Remove(item);
			Destroy(item.gameObject);
		}
	}

	public int GetStandableItemCount()
	{
		return roomItems.FindAll(item => item.itemData.isStandable).Count;
	}

	/// <summary>
	/// The gift box, which stays in the first room of the list.
	/// </summary>
	public ItemController GetGiftBoxItem()
	{
		return roomItems.Find(item => item.itemData.subCategory == GIFT_BOX);
	}

	private void ClearItems()
	{
		foreach (ItemController item in roomItems)
		{
			Destroy(item.gameObject);
		}
		roomItems.Clear();
	}

	/// <summary>
	/// Puts a dog the player just got in the current room and its cage, then hands it on.
	/// </summary>
	public void AddBirdByDataWithResourceDownload(BirdData dogData, System.Action<GameObject> onDogReady, bool saveUserData)
	{
		DataManager.GetInstanse().GetUserCurCage().birdDataList.Add(dogData);
		GameObject dog = AddDog(dogData);
		if (saveUserData)
		{
			PreferenceManager.getInstance().saveUserData(true, true, true, true, true);
		}
		onDogReady(dog);
	}

	private GameObject AddDog(BirdData dogData)
	{
		GameObject dog = Instantiate(dogPrefab);
		// The dog's model and animation clips are art this project does not have: a blank model
		// with the skin that DogAI dresses, its body's renderer, and no clips of its own.
		GameObject model = new GameObject("model");
		model.transform.SetParent(dog.transform);
		GameObject skin = new GameObject("skin");
		skin.transform.SetParent(model.transform);
		new GameObject("body").AddComponent<SkinnedMeshRenderer>().transform.SetParent(skin.transform);
		GameObject focus = new GameObject("camera_focus");
		focus.transform.SetParent(dog.transform);
		focus.transform.localPosition = new Vector3(0f, 0.3f, 0f);
		if (!DataManager.GetInstanse().anim.ContainsKey(dogData.animationBase))
		{
			DataManager.GetInstanse().anim[dogData.animationBase] = new Object[0];
		}
		DogAI dogAI = dog.GetComponent<DogAI>();
		dogAI.InitDog(dogData, new Object[0], new Dictionary<string, Material>());
		// A visited friend's dogs earn coins for him, not for the player: they get no coin-earning parts.
		if (Global.currentViewMode != Global.ViewMode.viewModeFriend)
		{
			dog.GetComponent<CurrencyCollector>().globalData = dogData;
			dog.AddComponent<PetLevelUpFood>();
		}
		DataManager.GetInstanse().birdObjects.Add(dog);
		dogAI.WaitForSceneNavmeshComplete();
		return dog;
	}

	private void ClearDogs()
	{
		foreach (GameObject dog in DataManager.GetInstanse().birdObjects)
		{
			Destroy(dog);
		}
		DataManager.GetInstanse().birdObjects.Clear();
		currencyCollectorFactory.ClearCurrencyCollectorList();
	}

	/// <summary>
	/// The objects placed in the room: its dogs.
	/// </summary>
	public List<GameObject> allObjects
	{
		get { return DataManager.GetInstanse().birdObjects; }
	}

	public GameObject getBirdById(string userBirdId)
	{
		return DataManager.GetInstanse().birdObjects.Find(dog => dog.GetComponent<DogAI>().dogData.userBirdId == userBirdId);
	}

	/// <summary>
	/// Takes a sold dog out of the room and out of its cage.
	/// </summary>
	public void RemoveBirdById(string userBirdId)
	{
		GameObject dog = getBirdById(userBirdId);
		if (dog != null)
		{
			DataManager.GetInstanse().birdObjects.Remove(dog);
			Destroy(dog);
		}
		foreach (CageData cage in DataManager.GetInstanse().userData.cages)
		{
			for (int i = cage.birdDataList.Count - 1; i >= 0; i--)
			{
				if (cage.birdDataList[i].userBirdId == userBirdId)
				{
					cage.birdDataList.RemoveAt(i);
				}
			}
		}
	}

	public void ChangeBirdAge(GameObject dog, string age)
	{
		DogAI dogAI = dog.GetComponent<DogAI>();
		dogAI.dogData.age = age;
		dogAI.ChangeAge();
	}

	/// <summary>
	/// Switches the room to another of the player's cages and puts its dogs in it. friendData names
	/// whose rooms are visited (null for the player's own).
	/// </summary>
	public void setCage(FriendData friendData, string userCageId)
	{
		UserData userData = DataManager.GetInstanse().userData;
		if (friendData != null)
		{
			for (int i = 0; i < friendData.Cages.Count; i++)
			{
				if (friendData.Cages[i].userCageId == userCageId)
				{
					ClearDogs();
					ClearItems();
					friendCageIndex = i;
					PlaceDogs(friendData.Cages[i]);
					return;
				}
			}
			return;
		}
		for (int i = 0; i < userData.cages.Count; i++)
		{
			if (userData.cages[i].userCageId == userCageId)
			{
				callSyncCage();
				ClearDogs();
				ClearItems();
				userData.curCage = i;
				PlaceDogs();
				return;
			}
		}
	}

	public void SettingsBtnPressed()
	{
		DialogManager.GetInstance().ShowSettingsDialog();
	}

	/// <summary>
	/// Visits a friend: his first room with its dogs, and the menus of the friend's view (Home in
	/// place of the shop).
	/// </summary>
	public void VisitFriend(FriendData friendData)
	{
		callSyncCage();
		DataManager.GetInstanse().userData.currentFriend = friendData;
		Global.currentViewMode = Global.ViewMode.viewModeFriend;
		DialogManager.GetInstance().HideFriendsDialog();
		menuDialogScript.ChangeToFriendView();
		menuDialogScript.SetCageButtonMode();
		roomMenuDialogScript.ShowFriendsModeView();
		setCage(friendData, friendData.Cages[0].userCageId);
	}

	public void HomeBtnPressed()
	{
		Global.currentViewMode = Global.ViewMode.viewModeUser;
		menuDialogScript.ChangeToUserView();
		menuDialogScript.SetCageButtonMode();
		roomMenuDialogScript.HideFriendsModeView();
		setCage(null, DataManager.GetInstanse().GetUserCurCage().userCageId);
	}

	/// <summary>
	/// The pencil by the room's name.
	/// </summary>
	public void RenameCageBtnClick()
	{
		DialogManager.GetInstance().ShowCageRenameDialog();
	}

	public void OvenBtnClick()
	{
		DialogManager.GetInstance().ShowFoodDeliveryDialog();
	}

	/// <summary>
	/// The quests button: the quests dialog on its story tab.
	/// </summary>
	public void QuestsBtnClick()
	{
		DialogManager.GetInstance().ShowQuestsStoryDialog(true);
		questStoryDialog.CheckQuestTab();
		questStoryDialog.InitQuestTab();
	}

	/// <summary>
	/// A shop dog on sale as a new dog: the HUD's new-dog button shows while its sale runs.
	/// </summary>
	private void InitNewDogSale()
	{
		ShopBirdData newDog = ShopDataManager.GetInstance().allShopBirds.Find(dog => dog.IsNew && dog.sellEndDate > 0);
		if (newDog != null)
		{
			newDogDialog.InitData(newDog);
		}
		LeftButtonsUpdateState(LeftButtons.NewDog, newDog != null);
		RepositionTables();
	}

	/// <summary>
	/// The new-dog button: the new dog's sale.
	/// </summary>
	public void NewDogBtnClick()
	{
		DialogQueueManager.instance.PrepareDialog(newDogDialog, Dialog.MODE_TYPE_FORCE_SHOW);
	}

	/// <summary>
	/// The goals button: the goals screen.
	/// </summary>
	public void GoalsBtnClick()
	{
		DialogManager.GetInstance().ShowGoalsDialog();
	}

	public void InitCageCells()
	{
		UserData userData = DataManager.GetInstanse().userData;
		if (Global.currentViewMode == Global.ViewMode.viewModeFriend)
		{
			cagesDialogScript.InitView(userData.currentFriend.Cages, false, userData.level, friendCageIndex, userData.currentFriend.Cages.Count);
			DialogManager.GetInstance().ShowCageDialog();
			return;
		}
		cagesDialogScript.InitView(userData.cages, true, userData.level, userData.curCage, userData.configData.cageLevelsList.Count);
		DialogManager.GetInstance().ShowCageDialog();
	}

	public void ShowNewsDialog()
	{
		DialogQueueManager.instance.PrepareDialog(newsDialog, Dialog.MODE_TYPE_FORCE_SHOW);
	}

	public void initClanDialog(ClanData clanData)
	{
		chatScript.Open();
	}

	/// <summary>
	/// A random feeder of the room with a free point the dog can reach and a meal left in it.
	/// </summary>
	public item.FeederItem GetRandomFeeder(float eatValue, Vector3 dogPosition, int areaMask, float dogRadius)
	{
		List<item.FeederItem> feeders = new List<item.FeederItem>();
		foreach (ItemController roomItem in roomItems)
		{
			item.FeederItem feeder = roomItem as item.FeederItem;
			if (feeder != null && feeder.GetFreePoint(dogPosition, areaMask, dogRadius, eatValue) != null)
			{
				feeders.Add(feeder);
			}
		}
		return feeders.Count == 0 ? null : feeders[Random.Range(0, feeders.Count)];
	}

	/// <summary>
	/// A random watchable item of the type with a point for the dog (any point when forced); with
	/// checkOn, only items that are on.
	/// </summary>
	public WatchableItem GetRandomWatchableItemByType(System.Type type, DogAI dog, bool force = false, bool checkOn = true)
	{
		List<WatchableItem> items = new List<WatchableItem>();
		foreach (ItemController roomItem in roomItems)
		{
			WatchableItem watchable = roomItem as WatchableItem;
			if (watchable != null && type.IsInstanceOfType(watchable) && (!checkOn || watchable.IsWatchableItemOn()) && watchable.GetFreeWatchPoint(dog, force) != null)
			{
				items.Add(watchable);
			}
		}
		return items.Count == 0 ? null : items[Random.Range(0, items.Count)];
	}

	public void AnimateCurrencyCoinImage()
	{
		Util.PunchScaleGO(currencyCoinImage.gameObject);
	}

	public void AnimateCurrencyDiamondImage()
	{
		Util.PunchScaleGO(currencyDiamondImage.gameObject);
	}

	/// <summary>
	/// A collect's coins fly from the middle of the screen to the HUD's coin icon, which bounces when
	/// the last one lands (AnimateCoinPrefab).
	/// </summary>
	public void PlayCoinShine()
	{
		Util.PunchScaleGO(coinsLabel.gameObject);
		GameObject coinPrefab = Resources.Load<GameObject>(ANIMATE_COIN_PREFAB_PATH);
		for (int i = 0; i < UtilConstants.ANIMATED_COIN_COUNT; i++)
		{
			GameObject coin = NGUITools.AddChild(mainUIPnael.gameObject, coinPrefab);
			iTween.MoveTo(coin, iTween.Hash("position", currencyCoinImage.transform.position, "time", 0.5f, "delay", i * 0.03f, "oncomplete", "OnCoinAnimateComplete", "oncompleteparams", i));
		}
	}

	public void InitFoodUpgradeDoneView()
	{
		ovenButton.StartIconAnimation();
	}

	public void HideOvenDoneView()
	{
		ovenButton.StopIconAnimation();
	}

	public void CloseExpPopup()
	{
		isExpPopupOpened = false;
	}

	/// <summary>
	/// No part of the build keeps dogs away from the room, so when a dialog opens there are none to
	/// let out.
	/// </summary>
	public void ReleaseBirdsFromFishHouse()
	{
	}

	public void GoogleAuthenticate()
	{
		Debug.Log("Google Play sign-in is not available on this platform");
	}

	public void GooglePlusSignOut()
	{
		Debug.Log("Google Play sign-in is not available on this platform");
	}

	public void callSyncCage()
	{
		CallSyncCageById(DataManager.GetInstanse().GetUserCurCage().userCageId);
	}

	/// <summary>
	/// Sends the state of a cage's dogs (mood, the coins they hold, breeding and nursery) to the
	/// server and refreshes the HUD from the answer's player values.
	/// </summary>
	public void CallSyncCageById(string userCageId)
	{
		CageData cage = DataManager.GetInstanse().GetCageByUserCageId(userCageId);
		if (cage == null)
		{
			return;
		}
		List<object> dogs = new List<object>();
		foreach (BirdData dog in cage.birdDataList)
		{
			dogs.Add(new Dictionary<string, object> { { "user_parrot_id", dog.userBirdId }, { "hunger", dog.hunger }, { "happy", dog.happy }, { "collected_amount", dog.collectedAmount }, { "level", dog.level },
				{ "breed_time", dog.breedTime }, { "is_breeding", dog.isBreeding ? 1 : 0 }, { "in_basket", dog.isBusket ? 1 : 0 } });
		}
		HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
		request.onSuccess += (object json) => RunOnMainThread(() => OnCageSynced(json as IDictionary));
		HttpClientManager.getInstance().SyncCage(userCageId, Json.Serialize(dogs), request);
	}

	private void OnCageSynced(IDictionary json)
	{
		UserData userData = DataManager.GetInstanse().userData;
		if (json == null || instance != this)
		{
			return;
		}
		userData.coin = Util.OptInt(json, "coin", userData.coin);
		userData.feather = Util.OptInt(json, "feather", userData.feather);
		userData.food = Util.OptInt(json, "food", userData.food);
		userData.bone = Util.OptInt(json, "bone", userData.bone);
		SetCoins(userData.coin);
		SetFeathers(userData.feather);
		SetFood(userData.food);
		SetBone(userData.bone);
	}
}
