/*
 * Drives one room cell in the rooms dialog. It shows the room's level, bird count, name, lock
 * text, wall and floor textures, and a coin-collect button that appears once the room's pending
 * coins pass a share of its cap. From this cell the user can buy a new room, go to it, move a
 * bird, egg or item into it, or make it the first room. Room data comes from DataManager's user
 * cages at position index, and pending coins from CurrencyCollectorFactory's budgetPerCage under
 * the same key. initCageCell must run before any scene-dependent method. Server callbacks go
 * through gameScene.RunOnMainThread before they touch the scene or the dialogs.
 */
using loader;
using manager;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using util;
using data;
using item;

/// <summary>
/// One instance per listed room. Its fields are wired in the inspector, except the scene
/// references, which initCageCell fills.
/// </summary>
public class CageCell : MonoBehaviour {
	public UILabel roomLevel;
	public UILabel birdCount;
	public UILabel roomName;
	public UILabel lockedLevel;
	public UIButton cageBtn;

	public UISprite cageCellBg;

	public BoxCollider boxCollider;
	public CageData cageData;

	public GameObject cagesSwitchDialog;

	public CagesDialog cagesDialogScript;
	private GameScene gameScene;

	public UIButton setDefaultBtn;
	public UIButton collectBtn;
	public UISprite defaultBtnBg;

	public GameObject texturesContainer;
	public GameObject AddRoomContainer;
	public GameObject GoContainer;
	public GameObject MoveContainer;

	public UILabel goLabel;
	public UILabel moveLabel;
	public UILabel addRoomLabel;

	public UITexture floorTexture;
	public UITexture wallTexture;

	public UILabel roomCollectLabel;
	public UISprite roomNameBg;

	public UISprite curRuumBg;
	public UILabel cageBuyPrice;
	public UISprite upgradeArrow;
	/// <summary>
	/// When true, Update polls this room's pending coins every frame and refreshes the collect
	/// button.
	/// </summary>
	public bool canUpdate;

	#region Public methods
	/// <summary>
	/// Position of this room in the user's cages list and key into budgetPerCage. For an unbought
	/// cell it indexes the config's cageLevelsList instead.
	/// </summary>
	public int index { get; set; }
	public int price { get; set; }
	/// <summary>
	/// Player level required to buy this room. ShowDialog compares it with the user's level before
	/// any currency check.
	/// </summary>
	public int level { get; set; }
	/// <summary>
	/// Its type field selects between the coin purchase path and the diamond (feather) purchase
	/// path in ShowDialog.
	/// </summary>
	public CageLevelData cagesConfig { get; set; }

	/// <summary>
	/// Shared comparator that SotrCagesShowDialog uses to sort rooms by order, then by id.
	/// </summary>
	private CagesComparator cagesComparator = new CagesComparator();


	public void CaneUpdateRoom(bool flag) {
		upgradeArrow.gameObject.SetActive(flag);
	}

	public void SetBirdCountLabel(string count) {
		birdCount.text = count;
	}

	/// <summary>
	/// Fills the unlock text by formatting the localized template with the level as a string.
	/// </summary>
	public void setLockedLevel(int level) {
		lockedLevel.text = string.Format(StringsConstants.unlocks_at_level, level.ToString());
	}

	public void ShowRoomNameBg() {
		roomNameBg.gameObject.SetActive(true);
	}

	public void HideRoomNameBg() {
		roomNameBg.gameObject.SetActive(false);
	}

	public void ShowCageLevel(int level) {
		roomLevel.gameObject.SetActive(true);
		roomLevel.text = StringsConstants.lv + level.ToString();
	}

	public void HideCageLevel() {
		roomLevel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Compares the pending amount with a limit of coinCap times COLLECT_BUTTON_SHOW_PERCENTAGE,
	/// using the upgrade data for this room's level and id. For example, a coinCap of 1000 and a
	/// share of 0.25 give a limit of 250, so 300 pending shows the button with the label "300".
	/// Amounts equal to the limit keep it hidden.
	/// </summary>
	public void ShowRoomCollectButton(float collectAmount) {
		CageUpgrade curCageUpgrade = DataManager.GetInstanse().GetCageUpgradeData(DataManager.GetInstanse().userData.cages[index].level, DataManager.GetInstanse().userData.cages[index].cageId);
		float limit = curCageUpgrade.coinCap * UtilConstants.COLLECT_BUTTON_SHOW_PERCENTAGE;
		if (collectAmount > limit) {
			collectBtn.gameObject.SetActive(true);
			roomCollectLabel.text = ((int)collectAmount).ToString();
			// Update calls this every frame, so clearing before adding keeps exactly one
			// ColelctCoins handler on the button.
			collectBtn.onClick.Clear();
			EventDelegate.Add(collectBtn.onClick, ColelctCoins);
			// The collect button and the Go button share the cell, so Go is hidden while
			// collecting is offered.
			HideGoContainer();
		} else {
			HideRoomCollectButton();
		}
	}

	/// <summary>
	/// Reads the pending amount, truncated to int, before it is reset, and uses it for the
	/// animation in both branches.
	/// </summary>
	public void ColelctCoins() {
		int collectAmount = (int)CurrencyCollectorFactory.instance.budgetPerCage[index];
		// For the room the user is in, ClaimBudget is called and the explicit credit, sound,
		// analytics and goal steps of the other branch are skipped.
		if (index == DataManager.GetInstanse().GetUserCurCage().index) {
			CurrencyCollectorFactory currencyCollectorFactory = CurrencyCollectorFactory.instance;
			currencyCollectorFactory.ClaimBudget();
			for (int i = 0; i < DataManager.GetInstanse().userData.cages[index].birdDataList.Count; i++) {
				DataManager.GetInstanse().userData.cages[index].birdDataList[i].collectedAmount = 0;
			}
		} else {
			for (int i = 0; i < DataManager.GetInstanse().userData.cages[index].birdDataList.Count; i++) {
				DataManager.GetInstanse().userData.cages[index].birdDataList[i].collectedAmount = 0;
			}

			// Points the HTTP client at this room before the coin action runs, so that action
			// applies to this room.
			HttpClientManager.getInstance().userCageId = DataManager.GetInstanse().userData.cages[index].userCageId;
			AnalyticsManager.instance.LogEventRoomCoinClaim(index, collectAmount);
			SoundManager.getInstance().playSound(SoundManager.getInstance().GetRandomSoundNameByKey(SoundManager.PICK_COINS), gameScene.clickSoundSource, false);
			ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN_BY_CAGE, collectAmount, false);
			GoalManager.getInstance().ClaimCoin(collectAmount, 0);
		}
		HideRoomCollectButton();
		// Zeroing the budget drops the next Update check below the limit, so the button stays
		// hidden until coins build up again.
		CurrencyCollectorFactory.instance.budgetPerCage[index] = 0;
		Util.AnimateMoney(collectAmount, true, transform);
		ParticlesManager.GetInstance().Create(ParticlesManager.COIN_PARTICLES_2D, transform.position, false, true, 0, 1f);
	}

	/// <summary>
	/// Go only makes sense for a room other than the one the user is in, so it reappears only
	/// there.
	/// </summary>
	public void HideRoomCollectButton() {
		collectBtn.gameObject.SetActive(false);
		if (index != DataManager.GetInstanse().GetUserCurCage().index) {
			ShowGoContainer();
		}
	}

	public void ShowAddRoomContainer() {
		AddRoomContainer.SetActive(true);

	}

	public void HideAddRoomContainer() {
		AddRoomContainer.SetActive(false);
	}

	/// <summary>
	/// Makes the texture area visible, then requests the wall and floor images for the user's own
	/// room or the friend's room.
	/// </summary>
	public void InitTextures(bool isFriendMode = false) {
		ShowTexturesContainer();
		SetCellImage(isFriendMode);
	}

	public void ShowTexturesContainer() {
		texturesContainer.SetActive(true);
	}

	public void HideTexturesContainer() {
		texturesContainer.SetActive(false);
	}

	/// <summary>
	/// Also copies the name into the lock label and hides that label, so an owned room shows only
	/// its name.
	/// </summary>
	public void setCageName(string name) {
		lockedLevel.text = name;
		lockedLevel.gameObject.SetActive(false);
		roomName.gameObject.SetActive(true);
		roomName.text = name;

	}

	/// <summary>
	/// Builds "themeId.png" names from the "wall" and "floor" theme entries of either the user's
	/// room or the current friend's room at index. Both keys must exist when themeDataList is set.
	/// If the list is null, both names stay empty and nothing is requested. Loading starts only
	/// when both names are non-empty, and each image completes through its own callback.
	/// </summary>
	public void SetCellImage(bool isFriendMode = false) {
		string imgID_wall = string.Empty;
		string imgID_floor = string.Empty;
		if (!isFriendMode) {
			if (DataManager.GetInstanse().userData.cages[index].themeDataList != null) {
				imgID_wall = DataManager.GetInstanse().userData.cages[index].themeDataList["wall"].themeId + ".png";
				imgID_floor = DataManager.GetInstanse().userData.cages[index].themeDataList["floor"].themeId + ".png";
			}
		} else {
			if (DataManager.GetInstanse().userData.currentFriend.Cages[index].themeDataList != null) {
				imgID_wall = DataManager.GetInstanse().userData.currentFriend.Cages[index].themeDataList["wall"].themeId + ".png";
				imgID_floor = DataManager.GetInstanse().userData.currentFriend.Cages[index].themeDataList["floor"].themeId + ".png";
			}
		}

		if (!imgID_wall.Equals(string.Empty) && !imgID_floor.Equals(string.Empty)) {
			AssetManager.GetInstance().LoadImage(UtilConstants.CAGES_BACKGROUNDS_URL + imgID_wall, UtilConstants.CAGES_BACKGROUND_PATH, ImgDownloadCompleteWall);
			AssetManager.GetInstance().LoadImage(UtilConstants.CAGES_BACKGROUNDS_URL + imgID_floor, UtilConstants.CAGES_BACKGROUND_PATH, ImgDownloadCompleteFloor);
		}

	}

	/// <summary>
	/// Runs when the download finishes, possibly after the cell was destroyed. Unity's overloaded
	/// null check on this stops it from touching a dead object.
	/// </summary>
	public void ImgDownloadCompleteWall(string path) {
		if (this == null) {
			return;
		} else {
			if (wallTexture == null) {
				// Falls back to a UITexture on this GameObject when the field is unassigned, and
				// gives up if none exists.
				wallTexture = GetComponent<UITexture>();
				if (wallTexture == null) {
					return;
				}
			}

			// The path passed to the callback is the key under which DataLoader stored the
			// downloaded texture.
			wallTexture.mainTexture = DataLoader.getInstance().textures[path];
		}
	}

	/// <summary>
	/// Mirrors the wall callback for the floor texture, with the same destroyed-object check and
	/// fallback.
	/// </summary>
	public void ImgDownloadCompleteFloor(string path) {
		if (this == null) {
			return;
		} else {

			if (floorTexture == null) {
				floorTexture = GetComponent<UITexture>();
				if (floorTexture == null) {
					return;
				}
			}

			floorTexture.mainTexture = DataLoader.getInstance().textures[path];
		}
	}

	public UILabel BirdCount { get { return birdCount; } }

	public UILabel LockedLevel { get { return lockedLevel; } }
	#endregion

	#region Private methods
	/// <summary>
	/// Sets the localized captions of the add, go and move buttons once, when the cell starts.
	/// </summary>
	public void Start() {
		addRoomLabel.text = StringsConstants.add_room;
		goLabel.text = StringsConstants.go;
		moveLabel.text = StringsConstants.move;
	}

	public void Update() {
		// ContainsKey guards the lookup, because rooms with no budget entry have nothing to
		// collect. The value is truncated to int before the float call.
		if (canUpdate && CurrencyCollectorFactory.instance.budgetPerCage.ContainsKey(index)) {
			ShowRoomCollectButton((int)CurrencyCollectorFactory.instance.budgetPerCage[index]);
		}

	}

	public void ShowMoveContainer() {
		// Moving things into a room is offered only in normal view, not while another player's
		// rooms are shown.
		if (Global.currentViewMode == Global.ViewMode.VIEW_MODE_NORMAL) {
			MoveContainer.SetActive(true);
		}
	}

	public void HideMoveContainer() {
		MoveContainer.SetActive(false);
	}

	public void ShowGoContainer() {
		GoContainer.SetActive(true);
	}

	public void HideGoContainer() {
		GoContainer.SetActive(false);
	}

	/// <summary>
	/// Caches the scene and its two room dialogs. Every method that uses gameScene,
	/// cagesSwitchDialog or cagesDialogScript depends on this call.
	/// </summary>
	public void initCageCell() {
		gameScene = GameScene.instance;
		cagesSwitchDialog = gameScene.cagesSwitchDialogScript.gameObject;
		cagesDialogScript = gameScene.cagesDialogScript.GetComponent<CagesDialog>();
	}

	/// <summary>
	/// Asks for confirmation first. Only OK runs orderCages, and Cancel just closes the alert.
	/// </summary>
	public void SetDefaultCage() {
		DialogManager.GetInstance().ShowAlertDialog(StringsConstants.order_cage_dialog_title, StringsConstants.order_cage_dialog_desc, StringsConstants.ok, StringsConstants.cancel, false, orderCages, () => { DialogManager.GetInstance().HideAlertDialog(); });
	}

	/// <summary>
	/// Purchase entry point. The level gate comes first. A coin room short of coins shows a toast,
	/// while a diamond room short of feathers opens the feather shop. Otherwise a confirm dialog
	/// runs BuyCage. A type matching neither constant does nothing.
	/// </summary>
	public void ShowDialog() {
		int coin = DataManager.GetInstanse().userData.coin;
		int diamond = DataManager.GetInstanse().userData.feather;
		if (DataManager.GetInstanse().userData.level < level) {
			DialogManager.GetInstance().ShowOkDialog(null, string.Format(StringsConstants.cant_buy, level), StringsConstants.ok, Cancel, null);
		} else if (cagesConfig.type.Equals(CageLevelData.TYPE_COIN)) {
			if (coin < price) {
				Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
			} else {
				DialogManager.GetInstance().ShowAlertDialog(null, string.Format(StringsConstants.new_cage_message, price, StringsConstants.coins_room), StringsConstants.buy, StringsConstants.cancel, false, BuyCage, Cancel, null, false);
			}
		} else if (cagesConfig.type.Equals(CageLevelData.TYPE_DIAMOND)) {
			if (diamond < price) {
				DialogManager.GetInstance().ShowBuyFeatherDialog();
			} else {
				DialogManager.GetInstance().ShowAlertDialog(null, string.Format(StringsConstants.new_cage_message, price, StringsConstants.buy_diamonds), StringsConstants.buy, StringsConstants.cancel, false, BuyCage, Cancel, null, false);
			}
		}
	}

	public void Cancel() {
		DialogManager.GetInstance().HideAlertDialog();
	}

	/// <summary>
	/// Checks only coins, whatever the room's currency type, before buying.
	/// </summary>
	public void BuyCageIfNotMoney() {
		DialogManager.GetInstance().HideAlertDialog();
		int coin = DataManager.GetInstanse().userData.coin;
		if (coin < price) {
			Util.ShowToastMassage(StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
		} else {
			BuyCage();
		}
	}

	/// <summary>
	/// The loading screen shown here is removed only in addCageSuccess or addCageError. The request
	/// sends the config cageId at index, since this cell is not yet in the user's cages.
	/// </summary>
	public void BuyCage() {
        DialogManager.GetInstance().HideAlertDialog();
		cagesDialogScript.Hide();
		HttpClientManager.RequestObject obj = new HttpClientManager.RequestObject();
		obj.onSuccess += addCageSuccess;
		obj.onError += addCageError;
		DialogManager.GetInstance().ShowLoadingScreen();
		HttpClientManager.getInstance().addCage(DataManager.GetInstanse().userData.configData.cageLevelsList[index].cageId, obj);
	}

	/// <summary>
	/// Handles the server reply on the main thread. Only a reply with "user_cage" adds the room,
	/// and the loading screen is hidden either way.
	/// </summary>
	public void addCageSuccess(System.Object jsonObject) {
        gameScene.RunOnMainThread(() => {
			IDictionary message = (IDictionary)jsonObject;
			if (message.Contains("user_cage")) {
				cageData = new CageData((IDictionary)message["user_cage"], index);
				// The later lookup of cages at index finds this new room only if the list held
				// exactly index rooms before the Add.
				DataManager.GetInstanse().userData.cages.Add(cageData);
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_CAGE, price, false);
				Util.ShowToastMassage(StringsConstants.successfully_bought, Color.white, UtilConstants.TOAST_TIME);
				// Goal progress counts coin spending only, so a diamond purchase reports 0.
				GoalManager.getInstance().SpendCoin(cagesConfig.type.Equals(CageLevelData.TYPE_COIN) ? price : 0);
				gameScene.setCage(null, DataManager.GetInstanse().userData.cages[index].userCageId);
				// Analytics gets a 1-based room number: the first room, at index 0, is reported as
				// 1.
				AnalyticsManager.instance.LogEventBuyNewRoom(index + 1, price);
			}
			DialogManager.GetInstance().HideLoadingScreen();
		});

	}

	/// <summary>
	/// Resets the bird count display to "0" and ignores its argument.
	/// </summary>
	public void BirdsCountView(System.Object obj) {
		BirdCount.enabled = true;
		SetBirdCountLabel("0");
	}

	/// <summary>
	/// The log line runs on the calling thread, while the dialog changes are sent to the main
	/// thread.
	/// </summary>
	public void addCageError(String errorMessage) {
		Debug.Log("Erroooor : " + errorMessage);
		gameScene.RunOnMainThread(() => {
			DialogManager.GetInstance().HideLoadingScreen();
			DialogManager.GetInstance().ShowSomethingWentWrong();
		});
	}

	/// <summary>
	/// In normal mode it opens the user's own room and refreshes goals for it. In other modes it
	/// opens the current friend's room at index. Any exception is logged and swallowed, so a failed
	/// switch does not break the click handler.
	/// </summary>
	public void SwitchCageOnClick() {
		try {
			if (Global.currentViewMode == Global.ViewMode.VIEW_MODE_NORMAL) {
				gameScene.cagesDialogScript.Hide();
				gameScene.setCage(null, DataManager.GetInstanse().userData.cages[index].userCageId);
				GoalManager.getInstance().UpdateCurrentCageGoals(DataManager.GetInstanse().GetUserCurCage());
			} else {
				gameScene.cagesSwitchDialogScript.Hide();
				gameScene.setCage(DataManager.GetInstanse().userData.currentFriend, DataManager.GetInstanse().userData.currentFriend.Cages[index].userCageId);
			}
		} catch (Exception e) {
			Debug.LogException(e);
		}

	}

	/// <summary>
	/// The bird count label must read "count/max". The text before "/" is parsed, so "4/6" gives 4.
	/// A label without "/" makes Substring throw. The count is compared with the room's petCount,
	/// and a full room gets a toast instead.
	/// </summary>
	public void SwitchEggCage() {
		int i = birdCount.text.IndexOf("/");
		string birdCageCount = birdCount.text.Substring(0, i);
		if (int.Parse(birdCageCount)
			>= DataManager.GetInstanse()
				.GetCageUpgradeData(DataManager.GetInstanse().userData.cages[index].level, DataManager.GetInstanse().userData.cages[index].cageId)
				.petCount) {
			Util.ShowToastMassage(string.Format(StringsConstants.cage_limitation, DataManager.GetInstanse().GetCageUpgradeData(DataManager.GetInstanse().userData.cages[index].level, DataManager.GetInstanse().userData.cages[index].cageId).petCount),
								  Color.white, UtilConstants.TOAST_TIME);
		} else {
			// This local shadows the price property. It is the feather cost of skipping the egg's
			// remaining age time.
			int price = Util.CalculateSpeedUpFeatherBasedOnRemainingTime(QuestsBreedManager.GetInstance().nest.basketParrot.ageChangeTimeSeconds);
			if (DataManager.GetInstanse().userData.feather >= price) {
				// Feathers are deducted before the request, with a negative amount.
				ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_BASKET_CLAIM, -price, false);
				GameScene.instance.cagesSwitchDialogScript.Hide();
				GameScene.instance.birdDialogScript.Hide();
				if (GameModeManager.instance.IsCloseUpView()) {
					GameModeManager.instance.EndCloseUpView();
				}
				DialogManager.GetInstance().ShowLoadingScreen();
				HttpClientManager.RequestObject obj = new HttpClientManager.RequestObject();
				obj.onSuccess += EggSwitchComplete;
				// On failure, the same amount is added back on the main thread before the error
				// dialog is shown.
				obj.onError += (errorMessage) => {
					GameScene.instance.RunOnMainThread(() => {
						ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_BASKET_CLAIM, price, false);
						DialogManager.GetInstance().HideLoadingScreen();
						DialogManager.GetInstance().ShowSomethingWentWrong();
					});
				};
				HttpClientManager.getInstance().ClaimBasketAndChangeParrotCage(CagesDialog.dogData.userBirdId, DataManager.GetInstanse().userData.cages[index].userCageId, obj);
			} else {
				DialogManager.GetInstance().ShowBuyFeatherDialog();
			}
		}
	}

	/// <summary>
	/// Runs after a successful egg move. The Egg component is read before the bird is removed from
	/// the scene. The bird's cageId becomes the target room's userCageId, its data is added to that
	/// room, and the target room is synced.
	/// </summary>
	private void EggSwitchComplete(System.Object jsonObject) {
		GameScene.instance.RunOnMainThread(() => {
			Egg parrot = gameScene.getBirdById(CagesDialog.dogData.userBirdId).GetComponent<Egg>();
			CagesDialog.dogData.cageId = (int.Parse(DataManager.GetInstanse().userData.cages[index].userCageId));
			gameScene.RemoveBirdById(CagesDialog.dogData.userBirdId);
			DataManager.GetInstanse().userData.cages[index].addBirdData(parrot.dogData);
			AnalyticsManager.instance.LogEventCreatureNurture(CagesDialog.dogData, index);
			cagesDialogScript.IsOpen = false;
			QuestsBreedManager.GetInstance().nest.ClaimBasketAndCahngeCage();
			HttpClientManager.getInstance().userCageId = CagesDialog.dogData.cageId.ToString();
			GameScene.instance.CallSyncCageById(HttpClientManager.getInstance().userCageId);
			DialogManager.GetInstance().HideLoadingScreen();
			Util.ShowToastMassage(StringsConstants.change_cage_success, Color.white, UtilConstants.TOAST_TIME);
			// The nest and its bubble are null-checked, since either may be absent by the time the
			// reply arrives.
			if (QuestsBreedManager.GetInstance().nest != null && QuestsBreedManager.GetInstance().nest.basketBubble != null) {
				QuestsBreedManager.GetInstance().nest.basketBubble.HideBubble();
			}
		});
	}

	/// <summary>
	/// Same capacity check as SwitchEggCage, with no cost. Dialogs and close-up view are closed
	/// first. Analytics records the from and to room indexes, and the bird's cageId is set to the
	/// target before the request is sent.
	/// </summary>
	public void SwitchBirdCage() {
		int i = birdCount.text.IndexOf("/");
		string birdCageCount = birdCount.text.Substring(0, i);
		if (int.Parse(birdCageCount)
			>= DataManager.GetInstanse()
				.GetCageUpgradeData(DataManager.GetInstanse().userData.cages[index].level, DataManager.GetInstanse().userData.cages[index].cageId)
				.petCount) {
			Util.ShowToastMassage(string.Format(StringsConstants.cage_limitation, DataManager.GetInstanse().GetCageUpgradeData(DataManager.GetInstanse().userData.cages[index].level, DataManager.GetInstanse().userData.cages[index].cageId).petCount),
								  Color.white, UtilConstants.TOAST_TIME);
		} else {
			gameScene.cagesSwitchDialogScript.Hide();
			gameScene.birdDialogScript.Hide();

			if (GameModeManager.instance.IsCloseUpView()) {
				GameModeManager.instance.EndCloseUpView();
			}
			if (GameScene.instance.dogInfoNewDialog.IsOpen) {
				GameScene.instance.dogInfoNewDialog.Hide();
			}
			DialogManager.GetInstance().ShowLoadingScreen();
			HttpClientManager.RequestObject obj = new HttpClientManager.RequestObject();
			obj.onSuccess += SwitchCageHandle;
			AnalyticsManager.instance.LogCreatureMoveEvent(CagesDialog.dogData, DataManager.GetInstanse().GetUserCurCage().index, index);
			CagesDialog.dogData.cageId = (int.Parse(DataManager.GetInstanse().userData.cages[index].userCageId));
			HttpClientManager.getInstance().ChangeParrotCage(CagesDialog.dogData.userBirdId, DataManager.GetInstanse().userData.cages[index].userCageId, obj);
		}
	}

	/// <summary>
	/// Network replies arrive off the main thread, so the scene changes are sent to it.
	/// </summary>
	private void SwitchCageHandle(System.Object jsonObject) {
		gameScene.RunOnMainThread(BirdSwitchComplete);
	}

	/// <summary>
	/// The bird's coin wallet is claimed and its collector deleted before the bird leaves the
	/// scene, so its pending coins are counted in the current room. Its data then joins the target
	/// room, which is synced.
	/// </summary>
	private void BirdSwitchComplete() {
		DogAI parrot = gameScene.getBirdById(CagesDialog.dogData.userBirdId).GetComponent<DogAI>();

		//collect currency bird has
		var cur = parrot.gameObject.GetComponent<CurrencyCollector>();
		cur.ClaimWallet();
		CurrencyCollectorFactory.instance.DeleteDromCurrencyCollector(CagesDialog.dogData.userBirdId);

		gameScene.RemoveBirdById(CagesDialog.dogData.userBirdId);
		DataManager.GetInstanse().userData.cages[index].addBirdData(parrot.dogData);

		CageData curCageData = DataManager.GetInstanse().userData.cages[index];

		HttpClientManager.getInstance().userCageId = curCageData.userCageId.ToString();
		GameScene.instance.CallSyncCageById(HttpClientManager.getInstance().userCageId);

		// Goal 37 gets the moved bird's geneId and the target index as a string. Goal 38 gets its
		// species parsed as int. Both read the bird back from the target room's data.
		GoalManager.getInstance().HandleGoal(37, 0, curCageData.GetBirdDataByUserBirdId(CagesDialog.dogData.userBirdId).geneId, index.ToString());
		GoalManager.getInstance().HandleGoal(38, 0, int.Parse(curCageData.GetBirdDataByUserBirdId(CagesDialog.dogData.userBirdId).specie), string.Empty);
		cagesDialogScript.IsOpen = false;
		DialogManager.GetInstance().HideLoadingScreen();
		Util.ShowToastMassage(StringsConstants.change_cage_success, Color.white, UtilConstants.TOAST_TIME);
	}

	/// <summary>
	/// The switch dialog closes even when the item is gone. A standable item cannot leave if the
	/// current room has 1 or fewer standable items, so the last one stays.
	/// </summary>
	public void SwitchItemCage() {
		ItemController item = gameScene.GetItemById(ItemPropertiesDialog.userItemId);
		gameScene.cagesSwitchDialogScript.Hide();

		if (item == null) {
			return;
		}

		if ((item.itemData.isStandable) && (gameScene.GetStandableItemCount() <= 1)) {
			Util.ShowToastMassage(StringsConstants.stick_count_for_switch, Color.white, UtilConstants.TOAST_TIME);
			return;
		}

		DialogManager.GetInstance().ShowLoadingScreen();
		HttpClientManager.RequestObject obj = new HttpClientManager.RequestObject();
		obj.onSuccess += SwitchItemHandle;
		HttpClientManager.getInstance().ChangeItemCage(ItemPropertiesDialog.userItemId, DataManager.GetInstanse().userData.cages[index].userCageId, obj);
		// Analytics logs the item's id, subcategory and the from and to room indexes after the
		// request is sent.
		AnalyticsManager.instance.LogItemMoveEvent(item.itemData.itemId, item.itemData.subCategory, DataManager.GetInstanse().GetUserCurCage().index, index);
	}

	public void SwitchItemHandle(System.Object jsonObject) {
		gameScene.RunOnMainThread(SwitchingItem);
	}

	/// <summary>
	/// Hides the loading screen first. If the item is still in the scene, it is removed there and
	/// from the current room's list, and then added to the target room.
	/// </summary>
	public void SwitchingItem() {
		DialogManager.GetInstance().HideLoadingScreen();
		ItemPropertiesDialog iPDialog = LayoutManager.GetInstance().GetLayoutByName<ItemPropertiesDialog>(LayoutManager.ITEM_PROPERTIES);
		ItemController item = gameScene.GetItemById(ItemPropertiesDialog.userItemId);
		if (item != null) {
			gameScene.removeItemById(ItemPropertiesDialog.userItemId);
			DataManager.GetInstanse().GetUserCurCage().itemDataList.Remove(iPDialog.itemData);
			DataManager.GetInstanse().userData.cages[index].addItemData(iPDialog.itemData);
		}
	}

	/// <summary>
	/// Shows the success toast and hides the switch and bird dialogs. Its argument is unused.
	/// </summary>
	public void closePanel(System.Object obj) {
		Util.ShowToastMassage(StringsConstants.change_cage_success, Color.white, UtilConstants.TOAST_TIME);
		cagesSwitchDialog.SetActive(false);
		gameScene.birdDialogScript.gameObject.SetActive(false);
	}


	/// <summary>
	/// Swaps this room with the first one. Both userCageIds are parsed to int for the request, so
	/// non-numeric ids throw here.
	/// </summary>
	public void orderCages() {
		DialogManager.GetInstance().HideAlertDialog();
		int firstCageId = int.Parse(DataManager.GetInstanse().userData.cages[0].userCageId);
		int secondCageId = int.Parse(DataManager.GetInstanse().userData.cages[index].userCageId);
		gameScene.cagesDialogScript.Hide();
		DialogManager.GetInstance().ShowLoadingScreen();

		HttpClientManager.RequestObject obj = new HttpClientManager.RequestObject();
		obj.onSuccess += (jsonObject) => OrderCagesSuccess(jsonObject);
		HttpClientManager.getInstance().ChangeCagesOrder(firstCageId, secondCageId, obj);
	}

	/// <summary>
	/// Does nothing further unless status is "ok". The old first room gets order "1" and this room
	/// gets "0", so the sort places this room first. Other rooms keep their order values.
	/// </summary>
	public void OrderCagesSuccess(System.Object jsonObject) {
		gameScene.RunOnMainThread(() => {
			DialogManager.GetInstance().HideLoadingScreen();
			IDictionary message = (IDictionary)jsonObject;
			if (message["status"].ToString().Equals("ok")) {
				int curCageIndex = DataManager.GetInstanse().userData.curCage;
				DataManager.GetInstanse().userData.cages[0].order = "1";
				DataManager.GetInstanse().userData.cages[index].order = "0";
				// When the user is in the old first room, its gift box item moves out of the scene
				// and into this room's data.
				if (curCageIndex == 0) {
					ItemController gBox = gameScene.GetGiftBoxItem();
					if (gBox != null) {
						gameScene.removeItemById(gBox.itemData.userItemId);
						DataManager.GetInstanse().GetUserCurCage().itemDataList.Remove(gBox.itemData);
						DataManager.GetInstanse().userData.cages[index].addItemData(gBox.itemData);
					}
					SotrCagesShowDialog();
				} else if (curCageIndex == index) {
					if (message.Contains("gift_box")) {
						ItemData giftBoxItemData = new ItemData((IDictionary)message["gift_box"]);
						DataManager.GetInstanse().GetUserCurCage().itemDataList.Add(giftBoxItemData);
						if (DataManager.GetInstanse().itemsTextureList.ContainsKey(giftBoxItemData.packId)) {
							gameScene.AddItem(giftBoxItemData);
							DialogManager.GetInstance().HideLoadingScreen();
							SotrCagesShowDialog();
						} else {
							try {
								// Shown again during the download, and hidden in its completion
								// callback.
								DialogManager.GetInstance().ShowLoadingScreen();
								DataLoader.getInstance().DownloadItemsResources((IDictionary)message["resources"],
																				() => {
																					gameScene.AddItem(giftBoxItemData);
																					DialogManager.GetInstance().HideLoadingScreen();
																					SotrCagesShowDialog();
																				});
							} catch (Exception err) {
								Debug.Log(err.Message);
								Debug.Log(err.StackTrace);
								HttpClientManager.getInstance().SendLog(err);
								DialogManager.GetInstance().ShowSomethingWentWrong();
							}
						}
					} else {
						SotrCagesShowDialog();
					}
				} else {
					SotrCagesShowDialog();
				}
			}
		});
	}

	/// <summary>
	/// The current room's id is saved before sorting, because sorting changes positions.
	/// setCurCageByCageId then points curCage at that room's new index. The cages list must be a
	/// List of CageData, or the cast yields null. It is sorted in place, so userData sees the new
	/// order.
	/// </summary>
	public void SotrCagesShowDialog() {
		string curUseCageId = DataManager.GetInstanse().GetUserCurCage().userCageId;
		List<CageData> cageList = DataManager.GetInstanse().userData.cages as List<CageData>;
		cageList.Sort(cagesComparator);
		// Each room's index is its new place, as a new start numbers them: the rooms' coins follow their rooms.
		for (int i = 0; i < cageList.Count; i++) {
			cageList[i].index = i;
		}
		DataManager.GetInstanse().userData.setCurCageByCageId(curUseCageId);
		DialogManager.GetInstance().ShowCageDialog();
		gameScene.cagesDialogScript.InitView(cageList, true, DataManager.GetInstanse().userData.level, DataManager.GetInstanse().userData.curCage, DataManager.GetInstanse().userData.configData.cageLevelsList.Count);
		Util.ShowToastMassage(StringsConstants.order_cage_success, Color.white, UtilConstants.TOAST_TIME);
	}

	/// <summary>
	/// Orders rooms by order ascending, then by userCageId ascending. Both are compared as ints, so
	/// "9" sorts before "10". After a swap, order "0" beats "1", and two rooms with equal order
	/// fall back to id, for example id 7 before id 42.
	/// </summary>
	public class CagesComparator : IComparer<CageData> {
		public int Compare(CageData object1, CageData object2) {
			if (int.Parse(object1.order) < int.Parse(object2.order)) {
				return -1;
			}
			if (int.Parse(object1.order) > int.Parse(object2.order)) {
				return 1;
			}
			if (int.Parse(object1.userCageId) < int.Parse(object2.userCageId)) {
				return -1;
			}
			if (int.Parse(object1.userCageId) > int.Parse(object2.userCageId)) {
				return 1;
			}
			return 0;
		}
	}
	#endregion
}
