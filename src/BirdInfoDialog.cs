/*
 * Shows a detail dialog for one pet, filling its labels, gene sprites, rarity colours and action
 * buttons from either a shop catalogue entry (ShopBirdData) or an owned pet (BirdData). There are
 * two entry points. InitMiniShopConfirmView sets up a purchase offer, and InitBirdInfoView sets up
 * the almanac view, which branches into a locked or an unlocked layout. Both entry points first
 * assign petData and the Url/Path of the picture, then call the same helpers, which all read
 * petData, so petData must be set before them. The picture loads lazily: InitImageLoad raises a
 * flag, the next Update starts the load, and ImgDownloadComplete applies the texture only if its
 * file name matches the latest request. Button handlers hide this dialog and the almanac before
 * opening the shop, the cage switch or the pet view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using data;

public class BirdInfoDialog : Dialog
{
	public UILabel title;

	public UILabel breedingTipLabel;

	public UILabel dogGeneLabel;

	public UILabel dogSpecieLabel;

	public UILabel dogNameLabel;

	public UILabel description;

	public UILabel name;

	public UILabel orLabel;

	public UISprite nameBg;

	public UISprite geneImage;

	public UISprite tipFirstCoupleLeft;

	public UISprite tipFirstCoupleRight;

	public UISprite tipSecondCoupleLeft;

	public UISprite tipSecondCoupleRight;

	public UITexture petTexture;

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

	public GameObject coinInfo;

	public UILabel coinsLabel;

	public UILabel roomName;

	public GameObject buttonsContainer;

	public UIButton goToShopBtn;

	public UILabel goToShopLabel;

	public UIButton goToDogBtn;

	public UILabel goToDogLabel;

	public UIButton moveDogBtn;

	public UILabel moveDogLabel;

	public UIButton nurtureBtn;

	public UILabel nurtureLabel;

	public UILabel cardsCountLabel;

	public UISprite cardIcon;

	public UILabel labelWithoutCardIcon;

	/// <summary>
	/// Set by InitImageLoad and cleared in Update right after LoadImage, so each initialisation
	/// issues one load request on the next frame.
	/// </summary>
	private bool downloadImage;

	/// <summary>
	/// URL of the most recent request; ImgDownloadComplete compares its trailing file segment with
	/// the returned path to ignore callbacks for images asked for by an earlier initialisation.
	/// </summary>
	private string downloadImageUrl;

	private FlingerItemData petData;

	public UILabel dogLevelValue;

	public UILabel dogLevelText;

	public GameObject levelContainer;

	public GameObject unlockRewardGridView;

	public GameObject unlockRewardPrefab;

	public GameObject rewardsContainer;

	public UILabel rewardLabel;

	public UIButton unlockDog;

	public UILabel unlockDogLabel;

	private OfferData offerData;

	/// <summary>
	/// Url and Path are copied from the shop entry during initialisation and passed to LoadImage in
	/// Update.
	/// </summary>
	private string Url;

	private string Path;

	/// <summary>
	/// Filled by CreateLockedDogUnlockRewards with every reward row it instantiates.
	/// </summary>
	public List<QuestReward> unlockRewardItemList = new List<QuestReward>();

	private void Start()
	{
	}

	public override void Show()
	{
		// Closes an open breeding tip popup before the base class shows the dialog; this call also
		// assigns gameScene, which InitBirdInfoView checks later.
		HideBreedingTipDialogIfExists();
		base.Show();
	}

	public override void InitDialogMode()
	{
		// Adds MODE_TYPE_FORCE_SHOW to the inherited dialogModes collection; this is the only mode
		// added here.
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	/// <summary>
	/// Sets the dialog up as a purchase offer. It shows the unlock button wired to UnclockTheDog
	/// and puts the offer's discount price into the description. It hides the level, rewards, coin,
	/// room and action widgets and shows the card icon with the no-cards text. For a BirdData, Url
	/// and Path come from the shop entry looked up by birdId.
	/// </summary>
	public void InitMiniShopConfirmView(FlingerItemData flingerItemData, OfferData oData)
	{
		petData = flingerItemData;
		offerData = oData;
		// Any other FlingerItemData subtype skips both branches, leaving labels, Url and Path from
		// the previous call.
		if (flingerItemData is ShopBirdData)
		{
			ShopBirdData shopBirdData = (ShopBirdData)flingerItemData;
			Url = shopBirdData.Url;
			Path = shopBirdData.Path;
			dogGeneLabel.text = shopBirdData.geneName;
			dogSpecieLabel.text = shopBirdData.specieName;
			dogNameLabel.text = shopBirdData.Title;
			name.text = shopBirdData.specieName;
			title.text = shopBirdData.Title.ToUpper();
		}
		else if (flingerItemData is BirdData)
		{
			BirdData birdData = (BirdData)flingerItemData;
			ShopBirdData birdById = manager.ShopDataManager.GetInstance().GetBirdById(birdData.birdId);
			Url = birdById.Url;
			Path = birdById.Path;
			dogGeneLabel.text = birdData.geneName;
			dogSpecieLabel.text = birdData.specieName;
			dogNameLabel.text = birdData.title;
			name.text = birdData.specieName;
			title.text = birdData.title.ToUpper();
		}
		unlockDog.gameObject.SetActive(true);
		// Clearing before adding keeps repeated initialisations from stacking several
		// UnclockTheDog handlers on one button, which would all run on a single click.
		unlockDog.onClick.Clear();
		EventDelegate.Add(unlockDog.onClick, UnclockTheDog);
		unlockDogLabel.text = StringsConstants.unlock_now;
		levelContainer.gameObject.SetActive(false);
		// offerData is dereferenced here, so a null offer throws; DiscountPrice fills the
		// placeholder of the localised format string.
		description.text = string.Format(StringsConstants.unlock_dog_for, offerData.DiscountPrice);
		orLabel.text = StringsConstants.or_text;
		breedingTipLabel.text = StringsConstants.breeding_tip;
		// These helpers read petData, which is assigned at the top of this method.
		SetGeneImage();
		SetBreedingTip();
		SetWidgetsColorsAndDataByRarityId();
		InitImageLoad();
		rewardsContainer.SetActive(false);
		buttonsContainer.SetActive(false);
		nurtureBtn.gameObject.SetActive(false);
		labelWithoutCardIcon.gameObject.SetActive(false);
		coinInfo.SetActive(false);
		roomName.gameObject.SetActive(false);
		cardsCountLabel.gameObject.SetActive(true);
		cardIcon.gameObject.SetActive(true);
		cardsCountLabel.text = StringsConstants.you_have_no_cards;
	}

	/// <summary>
	/// Closes this dialog, through the scene's reference, and the almanac, then passes petData and
	/// offerData to SpecialOfferManager for the purchase; the purchase call runs even when the
	/// scene holds no birdInfoDialog reference.
	/// </summary>
	public void UnclockTheDog()
	{
		if (GameScene.instance.birdInfoDialog != null)
		{
			GameScene.instance.birdInfoDialog.Hide();
			if (GameScene.instance.almanacDialog != null)
			{
				GameScene.instance.almanacDialog.Hide();
			}
		}
		manager.SpecialOfferManager.GetInstance().BuyOfferFromMiniShop(petData, offerData);
	}

	/// <summary>
	/// Almanac entry point: fills the shared labels from petData and picks the unlocked or locked
	/// layout from the flag. It then hides the offer-only unlock button and runs the gene, tip,
	/// rarity and image helpers.
	/// </summary>
	public void InitBirdInfoView(FlingerItemData flingerItemData, bool unlocked)
	{
		petData = flingerItemData;
		if (flingerItemData is ShopBirdData)
		{
			ShopBirdData shopBirdData = (ShopBirdData)flingerItemData;
			Url = shopBirdData.Url;
			Path = shopBirdData.Path;
			description.text = shopBirdData.description;
			dogGeneLabel.text = shopBirdData.geneName;
			dogSpecieLabel.text = shopBirdData.specieName;
			dogNameLabel.text = shopBirdData.Title;
			name.text = shopBirdData.specieName;
			title.text = shopBirdData.Title.ToUpper();
		}
		else if (flingerItemData is BirdData)
		{
			BirdData birdData = (BirdData)flingerItemData;
			ShopBirdData birdById = manager.ShopDataManager.GetInstance().GetBirdById(birdData.birdId);
			Url = birdById.Url;
			Path = birdById.Path;
			description.text = birdData.description;
			dogGeneLabel.text = birdData.geneName;
			dogSpecieLabel.text = birdData.specieName;
			dogNameLabel.text = birdData.title;
			name.text = birdData.specieName;
			title.text = birdData.title.ToUpper();
		}
		// Both layout methods read petData, so they must run after the assignment above.
		if (unlocked)
		{
			InitUnlockedView();
		}
		else
		{
			InitLockedView();
		}
		unlockDog.gameObject.SetActive(false);
		orLabel.text = StringsConstants.or_text;
		breedingTipLabel.text = StringsConstants.breeding_tip;
		SetGeneImage();
		SetBreedingTip();
		SetWidgetsColorsAndDataByRarityId();
		InitImageLoad();
		// gameScene is assigned in HideBreedingTipDialogIfExists, which Show calls; while it is
		// still null, the shop list tween is not cleared.
		if (gameScene != null)
		{
			gameScene.ShopDialogScript.ClearFlingerListScaleTween();
		}
	}

	/// <summary>
	/// Clears the grid first so rows from a previously shown pet do not remain. A null or empty
	/// list hides rewardsContainer, even when InitLockedView has just shown it.
	/// </summary>
	private void InitLockedDogUnlockRewards(List<RewardData> rewardsList)
	{
		ClearLockedDogUnlockRewards();
		if (rewardsList != null && rewardsList.Count > 0)
		{
			for (int i = 0; i < rewardsList.Count; i++)
			{
				CreateLockedDogUnlockRewards(rewardsList[i], i);
			}
		}
		else
		{
			rewardsContainer.SetActive(false);
		}
	}

	/// <summary>
	/// Instantiates one reward prefab under the grid, scales it to 0.6 and repositions the grid
	/// after each addition. Failures are logged with their message and stack trace, then rethrown
	/// to the caller.
	/// </summary>
	public void CreateLockedDogUnlockRewards(RewardData data, int index)
	{
		try
		{
			QuestReward component = NGUITools.AddChild(unlockRewardGridView, unlockRewardPrefab).GetComponent<QuestReward>();
			component.Init(data);
			component.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			unlockRewardGridView.GetComponent<UIGrid>().Reposition();
			unlockRewardItemList.Add(component);
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			Debug.Log(ex.StackTrace);
			throw ex;
		}
	}

	/// <summary>
	/// Always destroys child 0 until none are left. The loop relies on NGUITools.Destroy detaching
	/// the child from its parent at once; otherwise childCount would not fall and the loop would
	/// not end.
	/// </summary>
	private void ClearLockedDogUnlockRewards()
	{
		while (unlockRewardGridView.transform.childCount > 0)
		{
			NGUITools.Destroy(((Component)unlockRewardGridView.transform.GetChild(0)).gameObject);
		}
	}

	/// <summary>
	/// Picks one of three states, in priority order. If the pet sits in the nest basket, the
	/// nurturing text shows and the rewards are hidden. If a living pet with this birdId exists, or
	/// a card record exists with count 0, both the label and the rewards are hidden. Otherwise the
	/// rewards and the breed-to-unlock text are shown; a missing card record (null) lands in this
	/// third case.
	/// </summary>
	private void InitLockedView()
	{
		buttonsContainer.SetActive(false);
		nurtureBtn.gameObject.SetActive(false);
		labelWithoutCardIcon.gameObject.SetActive(true);
		cardsCountLabel.gameObject.SetActive(false);
		cardIcon.gameObject.SetActive(false);
		coinInfo.SetActive(false);
		roomName.gameObject.SetActive(false);
		Nest nest = manager.QuestsBreedManager.GetInstance().nest;
		bool hasLivingDog = DataManager.GetInstanse().GetDogsCountByID(petData.birdId) > 0;
		CardData userCardById = DataManager.GetInstanse().userData.GetUserCardById(petData.cardId);
		// nest and its basketParrot can each be null; both are checked before the birdId
		// comparison.
		if (nest != null && nest.basketParrot != null && nest.basketParrot.birdId.Equals(petData.birdId))
		{
			rewardsContainer.SetActive(false);
			labelWithoutCardIcon.text = StringsConstants.nurturing;
		}
		else if (hasLivingDog || (userCardById != null && userCardById.count == 0))
		{
			rewardsContainer.SetActive(false);
			labelWithoutCardIcon.gameObject.SetActive(false);
		}
		else
		{
			rewardsContainer.SetActive(true);
			labelWithoutCardIcon.text = StringsConstants.breed_to_unlock_dog;
		}
		levelContainer.SetActive(false);
		rewardLabel.text = StringsConstants.rewards_text;
		// Runs in all three states, so the reward grid is rebuilt every time.
		InitLockedDogUnlockRewards(DataManager.GetInstanse().GetCardUnlockReward(petData));
	}

	/// <summary>
	/// Swaps the sprites and disables the UIButton component on the move and go-to buttons only;
	/// the shop and nurture buttons are left as they are.
	/// </summary>
	private void DisableButtons()
	{
		moveDogBtn.normalSprite = "btn_disabled";
		moveDogBtn.pressedSprite = "btn_disabled";
		moveDogBtn.enabled = false;
		goToDogBtn.normalSprite = "btn_disabled";
		goToDogBtn.pressedSprite = "btn_disabled";
		goToDogBtn.enabled = false;
	}

	/// <summary>
	/// Exact inverse of DisableButtons; InitUnlockedView calls it first so a disabled state from a
	/// previous pet does not carry over.
	/// </summary>
	private void EnableButtons()
	{
		moveDogBtn.normalSprite = "btn_green";
		moveDogBtn.pressedSprite = "btn_green";
		moveDogBtn.enabled = true;
		goToDogBtn.normalSprite = "btn_green";
		goToDogBtn.pressedSprite = "btn_green";
		goToDogBtn.enabled = true;
	}

	/// <summary>
	/// Clears all four button handlers, resets visibility to defaults, then branches on the number
	/// of living pets with this birdId. With none, the coin and room info are hidden. Without cards
	/// it shows a status text; with cards it offers a Nurture button that uses a creature card.
	/// With at least one, it shows the card count and, for a BirdData, its level, earnings and cage
	/// name. Move and go-to are wired only when the pet is not breeding, not in a quest and not in
	/// the basket.
	/// </summary>
	private void InitUnlockedView()
	{
		rewardsContainer.SetActive(false);
		buttonsContainer.SetActive(true);
		goToShopBtn.onClick.Clear();
		moveDogBtn.onClick.Clear();
		goToDogBtn.onClick.Clear();
		nurtureBtn.onClick.Clear();
		EnableButtons();
		cardIcon.gameObject.SetActive(true);
		nurtureBtn.gameObject.SetActive(false);
		cardsCountLabel.gameObject.SetActive(true);
		labelWithoutCardIcon.gameObject.SetActive(false);
		levelContainer.SetActive(false);
		coinInfo.SetActive(true);
		roomName.gameObject.SetActive(true);
		int dogsCountByID = DataManager.GetInstanse().GetDogsCountByID(petData.birdId);
		if (dogsCountByID == 0)
		{
			coinInfo.SetActive(false);
			roomName.gameObject.SetActive(false);
			CardData userCardById = DataManager.GetInstanse().userData.GetUserCardById(petData.cardId);
			cardsCountLabel.gameObject.SetActive(false);
			// A missing card record and a count of 0 are treated the same.
			if (userCardById == null || userCardById.count == 0)
			{
				labelWithoutCardIcon.gameObject.SetActive(true);
				// isBusket exists only on BirdData, so a ShopBirdData without cards always shows
				// the dog_has_been_sold text.
				if (petData is BirdData && ((BirdData)petData).isBusket)
				{
					labelWithoutCardIcon.text = StringsConstants.nurturing;
				}
				else
				{
					labelWithoutCardIcon.text = StringsConstants.dog_has_been_sold;
				}
				cardIcon.gameObject.SetActive(false);
			}
			else
			{
				nurtureBtn.gameObject.SetActive(true);
				nurtureLabel.text = StringsConstants.nurture;
				// The click closes this dialog and the almanac, then uses a creature card for the
				// shown pet.
				EventDelegate.Add(nurtureBtn.onClick, delegate
				{
					Hide();
					if (GameScene.instance.almanacDialog != null)
					{
						GameScene.instance.almanacDialog.Hide();
					}
					// A BirdData is mapped to the shop entry for its birdId before the card is used.
					manager.ShopDataManager.GetInstance().UseCreatureCard((petData is BirdData) ? manager.ShopDataManager.GetInstance().GetBirdById(petData.birdId) : (ShopBirdData)petData);
				});
			}
			// With no living pet, move and go-to are disabled; only the shop button, and nurture
			// when shown, stay usable.
			DisableButtons();
			goToShopLabel.text = StringsConstants.shop_title;
			EventDelegate.Add(goToShopBtn.onClick, GoToShop);
		}
		else
		{
			CardData userCardById = DataManager.GetInstanse().userData.GetUserCardById(petData.cardId);
			if (userCardById == null || userCardById.count == 0)
			{
				cardsCountLabel.text = StringsConstants.you_have_no_cards;
			}
			else
			{
				// For example, a count of 3 fills the placeholder in your_cards_count with 3.
				cardsCountLabel.text = string.Format(StringsConstants.your_cards_count, userCardById.count);
			}
			// Level, coins and room are shown only for a BirdData; a ShopBirdData here gets just
			// the card count and the shop button.
			if (petData is BirdData)
			{
				levelContainer.SetActive(true);
				dogLevelValue.text = ((BirdData)petData).level;
				dogLevelText.text = StringsConstants.level;
				// Checked in the order breeding, quest, basket. The first match disables the
				// buttons and replaces the card count with its status text, and no move or go-to
				// handlers are attached.
				if (((BirdData)petData).isBreeding)
				{
					DisableButtons();
					cardsCountLabel.gameObject.SetActive(false);
					labelWithoutCardIcon.gameObject.SetActive(true);
					labelWithoutCardIcon.text = StringsConstants.breeding;
					cardIcon.gameObject.SetActive(false);
				}
				else if (((BirdData)petData).inQuest)
				{
					DisableButtons();
					cardsCountLabel.gameObject.SetActive(false);
					labelWithoutCardIcon.gameObject.SetActive(true);
					labelWithoutCardIcon.text = StringsConstants.in_quest;
					cardIcon.gameObject.SetActive(false);
				}
				else if (((BirdData)petData).isBusket)
				{
					DisableButtons();
					cardsCountLabel.gameObject.SetActive(false);
					labelWithoutCardIcon.gameObject.SetActive(true);
					labelWithoutCardIcon.text = StringsConstants.nurturing;
					cardIcon.gameObject.SetActive(false);
				}
				else
				{
					moveDogLabel.text = StringsConstants.move_to_cage_button;
					EventDelegate.Add(moveDogBtn.onClick, ChangeDogCage);
					goToDogLabel.text = StringsConstants.go_to_dog;
					EventDelegate.Add(goToDogBtn.onClick, GoToDog);
				}
				coinInfo.SetActive(true);
				roomName.gameObject.SetActive(true);
				coinsLabel.text = GetCoinLabelValue();
				// Looks the cage up by the pet's cageId rendered as a string and shows its name.
				CageData cageByUserCageId = DataManager.GetInstanse().GetCageByUserCageId(((BirdData)petData).cageId.ToString());
				roomName.text = cageByUserCageId.name;
			}
			goToShopLabel.text = StringsConstants.shop_title;
			EventDelegate.Add(goToShopBtn.onClick, GoToShop);
		}
		AnalyticsManager.instance.LogBaseParrams(AnalyticsManager.EVENT_OPEN_INFO_DIALOG_FROM_ALMANAC);
	}

	/// <summary>
	/// For a BirdData, reads configData.petLevelProperties indexed by economy type, then by level,
	/// and returns the maximum claimable coins truncated to int, a slash, and the earn time.
	/// earnTime is multiplied by 60 before formatting, so an earnTime of 5 becomes 300 seconds;
	/// 120.7 coins give "120 / " followed by the formatted 300 seconds. Any other type returns an
	/// empty string.
	/// </summary>
	public string GetCoinLabelValue()
	{
		if (petData is BirdData)
		{
			BirdData birdData = (BirdData)petData;
			PetLevelData petLevelData = ((IDictionary)DataManager.GetInstanse().userData.configData.petLevelProperties[birdData.economyType])[birdData.level] as PetLevelData;
			return (int)petLevelData.GetMaxClaimCoin(birdData.rarityID, birdData.level) + " / " + util.Util.convertTimeInSecondsToString(petLevelData.earnTime * 60);
		}
		return string.Empty;
	}

	/// <summary>
	/// Closes both dialogs and opens the shop on the all-birds category. currentGoalItemId is set
	/// to this pet's birdId after the category is chosen and before GoToFlingerDogItem is called.
	/// </summary>
	private void GoToShop()
	{
		Hide();
		if (GameScene.instance.almanacDialog != null)
		{
			GameScene.instance.almanacDialog.Hide();
		}
		manager.DialogManager.GetInstance().ShowShopDialog();
		GameScene.instance.ShopDialogScript.ShowShopView(manager.ShopDataManager.CATEGORY_ALL_BIRDS, string.Empty);
		GameScene.instance.ShopDialogScript.SetShopViewByCategory(manager.ShopDataManager.CATEGORY_ALL_BIRDS);
		GameScene.instance.ShopDialogScript.currentGoalItemId = petData.birdId;
		GameScene.instance.ShopDialogScript.GoToFlingerDogItem();
		AnalyticsManager.instance.LogBaseParrams(AnalyticsManager.EVENT_OPEN_SHOP_FROM_ALMANAC);
	}

	private void ChangeDogCage()
	{
		// Asks for confirmation; the confirm button runs InitSwitch and the cancel button only
		// hides the alert.
		manager.DialogManager.GetInstance().ShowAlertDialog(StringsConstants.move_dog, StringsConstants.move_bird, StringsConstants.move, StringsConstants.cancel, false, InitSwitch, manager.DialogManager.GetInstance().HideAlertDialog, null, true);
	}

	/// <summary>
	/// Closes the alert, this dialog and the almanac, then opens the cage switch dialog with the
	/// user's cages, the current cage index, the number of cage levels and petData cast to
	/// BirdData. The cast holds because moveDogBtn gets its handler only in the BirdData branch of
	/// InitUnlockedView.
	/// </summary>
	private void InitSwitch()
	{
		manager.DialogManager.GetInstance().HideAlertDialog();
		Hide();
		if (GameScene.instance.almanacDialog != null)
		{
			GameScene.instance.almanacDialog.Hide();
		}
		if (!manager.GameModeManager.instance.IsCloseUpView())
		{
			Hide();
		}
		GameScene.instance.cagesSwitchDialogScript.Show();
		GameScene.instance.cagesSwitchDialogScript.InitSwitchCageView(DataManager.GetInstanse().userData.cages, DataManager.GetInstanse().GetUserCurCage().index, (BirdData)petData, DataManager.GetInstanse().userData.configData.cageLevelsList.Count, true, false, false);
	}

	/// <summary>
	/// Does nothing for a non-BirdData. If the pet lives in another cage, it stores
	/// DogInfoNewDialog.reopenFlag and QuestStoryDialog.selectedUserBirdId in static fields and
	/// switches the scene to that cage. Otherwise it finds the pet's object by userBirdId and opens
	/// dogInfoNewDialog with its DogAI directly.
	/// </summary>
	private void GoToDog()
	{
		if (petData is BirdData)
		{
			Hide();
			if (GameScene.instance.almanacDialog != null)
			{
				GameScene.instance.almanacDialog.Hide();
			}
			BirdData birdData = (BirdData)petData;
			if (!birdData.cageId.ToString().Equals(DataManager.GetInstanse().userData.cageData.userCageId))
			{
				DogInfoNewDialog.reopenFlag = true;
				QuestStoryDialog.selectedUserBirdId = birdData.userBirdId;
				GameScene.instance.setCage(null, birdData.cageId.ToString());
			}
			else
			{
				DogAI component = GameScene.instance.getBirdById(birdData.userBirdId).GetComponent<DogAI>();
				GameScene.instance.dogInfoNewDialog.Show(component);
			}
			AnalyticsManager.instance.LogBaseParrams(AnalyticsManager.EVENT_GO_TO_DOG_FROM_ALMANAC);
		}
	}

	public void HideBreedingTipDialogIfExists()
	{
		// Also caches GameScene.instance in the inherited gameScene field used elsewhere in this
		// class.
		gameScene = GameScene.instance;
		if (gameScene.breedingTipPopupDialog != null)
		{
			manager.DialogManager.GetInstance().HideBreedingTipDialog();
		}
	}

	public void SetBreedingTip()
	{
		// Stays 0 when petData is neither BirdData nor ShopBirdData.
		int geneId = 0;
		if (petData is BirdData)
		{
			BirdData birdData = (BirdData)petData;
			geneId = birdData.geneId;
		}
		else if (petData is ShopBirdData)
		{
			ShopBirdData shopBirdData = (ShopBirdData)petData;
			geneId = shopBirdData.geneId;
		}
		// Uses the first two parent pairs from GetParentGenes, so the result needs at least two
		// entries; each gene id becomes a sprite name such as "gene_12" for id 12.
		tipFirstCoupleLeft.spriteName = "gene_" + util.Util.GetParentGenes(geneId.ToString())[0].fathergeneID;
		tipFirstCoupleRight.spriteName = "gene_" + util.Util.GetParentGenes(geneId.ToString())[0].mothergeneID;
		tipSecondCoupleLeft.spriteName = "gene_" + util.Util.GetParentGenes(geneId.ToString())[1].fathergeneID;
		tipSecondCoupleRight.spriteName = "gene_" + util.Util.GetParentGenes(geneId.ToString())[1].mothergeneID;
	}

	/// <summary>
	/// Clears the current texture so the previous pet's picture does not show while the new one
	/// loads; the request itself starts in the next Update.
	/// </summary>
	public void InitImageLoad()
	{
		downloadImage = true;
		downloadImageUrl = Url;
		if (petTexture != null)
		{
			petTexture.mainTexture = null;
		}
	}

	/// <summary>
	/// Compares the part from the last '/' of the requested URL with that of the returned path; for
	/// example, "/b.png" from both matches. A mismatch, or a null on either side, returns without
	/// change, so a late callback cannot overwrite a newer pet's image.
	/// </summary>
	public void ImgDownloadComplete(string path)
	{
		string expectedFile = null;
		string downloadedFile = null;
		if (downloadImageUrl != null && path != null)
		{
			expectedFile = downloadImageUrl.Substring(downloadImageUrl.LastIndexOf("/"));
			downloadedFile = path.Substring(path.LastIndexOf("/"));
		}
		if (expectedFile == null || downloadedFile == null || !expectedFile.Equals(downloadedFile))
		{
			return;
		}
		// this != null uses Unity's overloaded comparison, which is false once the component has
		// been destroyed; if the field is unassigned, a UITexture on the same GameObject is used
		// instead.
		if (petTexture == null && this != null)
		{
			petTexture = GetComponent<UITexture>();
			if (petTexture == null)
			{
				return;
			}
		}
		// The texture is taken from DataLoader's textures table keyed by the downloaded path.
		petTexture.mainTexture = (Texture)loader.DataLoader.getInstance().textures[path];
	}

	/// <summary>
	/// Maps rarity 1 to common, 2 to uncommon, 3 to rare, 4 to epic and 5 to legendary colours for
	/// the name background and text. Any other value, including 0 for an unknown type, leaves the
	/// colours from the previous pet.
	/// </summary>
	public void SetWidgetsColorsAndDataByRarityId()
	{
		int rarityId = 0;
		if (petData is BirdData)
		{
			rarityId = ((BirdData)petData).rarityID;
		}
		else if (petData is ShopBirdData)
		{
			rarityId = ((ShopBirdData)petData).RarityId;
		}
		if (rarityId == 1)
		{
			nameBg.color = commonColor;
			name.color = TitleCommonColor;
		}
		else if (rarityId == 2)
		{
			nameBg.color = uncommonColor;
			name.color = TitleUncommonColor;
		}
		if (rarityId == 3)
		{
			nameBg.color = rareColor;
			name.color = TitleRareColor;
		}
		if (rarityId == 4)
		{
			nameBg.color = epicColor;
			name.color = TitleEpicColor;
		}
		if (rarityId == 5)
		{
			nameBg.color = legendaryColor;
			name.color = TitleLegendaryColor;
		}
	}

	/// <summary>
	/// Any other type leaves the sprite from the previous pet.
	/// </summary>
	public void SetGeneImage()
	{
		if (petData is BirdData)
		{
			geneImage.spriteName = "gene_" + ((BirdData)petData).geneId;
		}
		else if (petData is ShopBirdData)
		{
			geneImage.spriteName = "gene_" + ((ShopBirdData)petData).geneId;
		}
	}

	/// <summary>
	/// Runs every frame but calls LoadImage only once per InitImageLoad, because the flag is
	/// cleared right after the call.
	/// </summary>
	private void Update()
	{
		if (downloadImage)
		{
			manager.AssetManager.GetInstance().LoadImage(Url, Path, ImgDownloadComplete);
			downloadImage = false;
		}
	}
}
