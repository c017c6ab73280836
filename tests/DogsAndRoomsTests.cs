using System;
using UnityEngine;
using Xunit;

// The dogs' life in the room, their mood and cards, the rooms, the coins and the oven.
public class DogsAndRoomsTests : ServerTest
{
	static DogAI Dog(string name)
	{
		return DataManager.GetInstanse().birdObjects.Find(dog => dog.GetComponent<DogAI>().dogData.name == name).GetComponent<DogAI>();
	}

	static string Actions(DogAI dog)
	{
		string actions = "";
		for (GlobalAction action = dog.GetCurGlobalAction(0); action != null; action = action.subAction)
		{
			actions += action.actionName + ">";
		}
		return actions;
	}

	// Runs the game until the condition holds, at most for the seconds given; whether it held.
	static bool Until(Func<bool> condition, float seconds)
	{
		for (float waited = 0f; waited < seconds && !condition(); waited += 0.5f)
		{
			HostTests.Run("wait 0.5");
		}
		return condition();
	}

	// A new player in the game scene. The close-up mode is static and so outlives an earlier
	// test's game: it starts over as a new game would.
	static void SignUp()
	{
		manager.GameModeManager.instance.EndCloseUpView();
		HostTests.Play(GameStartTests.SignUp);
	}

	// Quits with the back key (the game syncs its room first) and starts the game again.
	static string Restart(params string[] commands)
	{
		HostTests.Run("back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		return HostTests.Run(commands);
	}

	[Fact]
	public void TheDogsWalkEatWatchTheTVNapOnTheSofaAndGetHungry()
	{
		SignUp();
		DogAI bella = Dog("Bella"), banjo = Dog("Banjo");
		// Bella holds coins to collect (20 of her 50), Banjo has no mood yet.
		bella.GetComponent<CurrencyCollector>().walletBudget = 20;
		HostTests.Run("wait 0.2");
		Assert.Equal("bubble_coin", bella.bubbleScript.bubbleSprite.spriteName);
		Assert.Equal("bubble_sad", banjo.bubbleScript.bubbleSprite.spriteName);

		// A walk moves the dog ahead, and a wall of the room's 6x6 floor stops her: she starts near
		// it, heading out. Hunger wears off meanwhile.
		float hunger = bella.dogData.hunger;
		bella.transform.position = new Vector3(2.4f, 0f, 0f);
		bella.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Assert.True(Until(() => bella.ForceDoAction("Walk"), 3));
		Assert.True(Until(() => Actions(bella) == "Walk>", 3));
		Vector3 start = bella.transform.position;
		Assert.True(Until(() => Vector3.Distance(start, bella.transform.position) > 0.3f, 3));
		Assert.Equal("Walk>", Actions(bella));
		// She walks on to the walk's end and stays on the floor.
		Until(() =>
		{
			Assert.True(bella.transform.position.x <= 3f, "off the floor at " + bella.transform.position);
			return Actions(bella) != "Walk>";
		}, 6);
		Assert.True(bella.dogData.hunger < hunger);

		// Bella eats at the feeder until she is full while Banjo naps on the sofa, then Bella
		// watches the TV. A dog that finds its way blocked gives up; it is sent again.
		bool full = false, napped = false;
		Assert.True(Until(() =>
		{
			full = full || (Keep(bella, "EatCustom", () => bella.ForceDoAction<EatCustomAction>()) && bella.dogData.hunger == bella.dogData.maxValue);
			napped = napped || (Keep(banjo, "JumpSofa", () => banjo.ForceDoAction<JumpSofaAction>()) && Actions(banjo).StartsWith("JumpSofa>Sleep") && Math.Abs(banjo.transform.position.y - 0.4f) < 0.001f);
			return full && napped;
		}, 45));
		Assert.True(Until(() => Keep(bella, "Watch", () => bella.ForceDoAction<WatchAction>()) && Actions(bella) == "Watch>Sit>", 10));
		// She sits at the TV's watch point, in front of its screen.
		Assert.True(Vector3.Distance(new Vector3(-2f, 0f, 1f), bella.transform.position) < 0.5f);
	}

	// Keeps the dog at its action: starts it again when the dog is at another. Always true.
	static bool Keep(DogAI dog, string action, Func<bool> start)
	{
		if (!Actions(dog).StartsWith(action))
		{
			start();
		}
		return true;
	}

	[Fact]
	public void AStrokeAndSwipesInPlayFillTheMoodMeterUntilTheDogIsHappy()
	{
		SignUp();
		DogAI bella = Dog("Bella"), banjo = Dog("Banjo");
		bella.dogData.happy = 50;
		// A sitting dog that is pressed starts play too; the play with Banjo below ends it.
		Assert.True(Until(() => bella.ForceDoAction("Sit"), 3));
		HostTests.Run("drag " + bella.name + " 600 360 760 360 1", "wait 0.5");
		Assert.True(bella.dogData.happy > bella.dogData.maxValueHappy * 0.9f);

		// A double tap starts play: the dog faces the player in its Tap pose and the mood meter shows.
		Assert.True(Until(() => banjo.ForceDoAction("Sit"), 3));
		HostTests.Run("wait 1", "tap " + banjo.name, "tap " + banjo.name);
		Until(() => Actions(banjo) == "Tap>Tap>", 3);
		Assert.Equal("Tap>Tap>", Actions(banjo));
		Assert.Null(bella.GetCurActionByType<TapInterruption>());
		Assert.True(GameScene.instance.dogMoodProgress.gameObject.activeSelf);

		// Each swipe plays a trick and sends up smiles that fill the meter a step each (a dog that
		// has turned away from the player is tapped twice again).
		HostTests.Run("wait 1");
		for (int swipe = 0; swipe < 8 && !banjo.dogData.hasMood; swipe++)
		{
			if (DogAI.focusedDog != banjo)
			{
				HostTests.Run("tap " + banjo.name, "tap " + banjo.name, "wait 2");
			}
			HostTests.Run(swipe % 2 == 0 ? "drag - 400 360 900 360 0.3" : "drag - 900 360 400 360 0.3", "wait 2.5");
		}
		Assert.True(banjo.dogData.hasMood);
		Assert.True(Until(() => !GameScene.instance.dogMoodProgress.sadSprite.gameObject.activeSelf, 3));
		// A loop drawn back to its start is the love gesture: the dog plays TapLove while the finger is down.
		if (DogAI.focusedDog != banjo)
		{
			HostTests.Run("tap " + banjo.name, "tap " + banjo.name, "wait 2");
		}
		string played = null;
		Action<string> gestureEnd = SwipeManager.OnGestureEnd;
		SwipeManager.OnGestureEnd = gesture => { played = Actions(banjo); gestureEnd(gesture); };
		HostTests.Run("drag - 640 250 760 150 880 300 640 550 400 300 520 150 640 250 1.5");
		Assert.Equal("Tap>TapLove>", played);
		// The back key ends play.
		Assert.True(Until(() => Host.Execute("back") && !manager.GameModeManager.instance.IsCloseUpView(), 2));
	}

	[Fact]
	public void TheCardGrowsADogWithFoodAndCardsUntilTheFoodRunsOutAndTheLevelLasts()
	{
		SignUp();
		DogAI bella = Dog("Bella");
		HostTests.Run("tap " + bella.name, "wait 0.5", "tap dogInfoNewDialog/growBtn", "tap dogInfoNewDialog/growBtn", "tap dogInfoNewDialog/growBtn", "wait 0.5");
		Assert.Contains("dogLevel \"2\"", HostTests.Run("show dogInfoNewDialog/dogLevel"));
		Assert.Contains("foodLabel \"40\"", HostTests.Run("show GameScene/foodLabel"));

		HostTests.Run("tap dogInfoNewDialog/cardBtn", "wait 0.5");
		Assert.Contains("dogLevel \"3\"", HostTests.Run("show dogInfoNewDialog/dogLevel"));
		Assert.Equal(0, DataManager.GetInstanse().userData.GetUserCardById(1).count);

		// Banjo's level 3 takes a Terrier card, which a new player in the tutorial's first steps does not have.
		string noCard = HostTests.Run("back", "wait 0.5", "tap " + Dog("Banjo").name, "wait 0.5", "tap dogInfoNewDialog/growBtn", "tap dogInfoNewDialog/growBtn", "tap dogInfoNewDialog/growBtn", "wait 0.5",
			"tap dogInfoNewDialog/cardBtn", "wait 0.5", "show dogInfoNewDialog/dogLevel", "back", "wait 0.5", "tap " + bella.name, "wait 0.5");
		Assert.Contains("Toast: You dont have 1 card", noCard);
		Assert.Contains("dogLevel \"2\"", noCard);

		// Level 4 takes 60 food in three portions of 20: the second finds too little left.
		string fed = HostTests.Run("tap dogInfoNewDialog/growBtn", "tap dogInfoNewDialog/growBtn", "wait 0.5", "show dogInfoNewDialog/dogLevel", "show GameScene/foodLabel");
		Assert.Contains("Toast: You dont have 20 food", fed);
		Assert.Contains("dogLevel \"3\"", fed);
		Assert.Contains("foodLabel \"10\"", fed);

		// The back key closes the card, then the close-up.
		HostTests.Run("back", "wait 0.5", "back", "wait 0.5");
		Restart("wait 2", "tap " + bella.name, "wait 0.5");
		Assert.Equal("3", Dog("Bella").dogData.level);
		Assert.Equal(0, DataManager.GetInstanse().userData.GetUserCardById(1).count);
	}

	[Fact]
	public void TheCardRenamesADogButNotToNothingAndGivesItAway()
	{
		SignUp();
		DogAI banjo = Dog("Banjo");
		string renamed = HostTests.Run("tap " + banjo.name, "wait 0.5", "tap dogInfoNewDialog/renameBtn", "wait 0.5", "type renameBirdScript/input ", "send renameBirdScript Rename", "wait 0.5",
			"type renameBirdScript/input Rex", "send renameBirdScript Rename", "wait 0.5", "tap " + banjo.name, "wait 0.5", "show dogInfoNewDialog/title");
		Assert.Contains("Toast: You have to write something", renamed);
		Assert.Contains("title \"Rex\"", renamed);

		string sold = HostTests.Run("tap dogInfoNewDialog/giveAwayBtn", "wait 0.5", "tap alertDialogScript/okButton", "wait 1", "show GameScene/coinsLabel");
		Assert.DoesNotContain("SyncCage", sold);
		Assert.Contains("coinsLabel \"550\"", sold);
		Assert.Single(DataManager.GetInstanse().birdObjects);
	}

	[Fact]
	public void ADogAndAnItemMoveToARoomJustBought()
	{
		SignUp();
		string bought = HostTests.Run("send GameScene InitCageCells", "wait 0.5", "tap cagesDialogScript/uiGrid/Cage 1/cageBtn", "wait 0.5", "tap alertDialogScript/okButton", "wait 1");
		Assert.Contains("cageNameLabel \"Garden room\"", HostTests.Run("show GameScene/cageNameLabel"));
		Assert.Contains("[analytics] firebase LogEvent buy_new_room_2 ", bought);
		Assert.Contains("[analytics] devtodev InAppPurchase room_2 buy_new_room ", bought);
		Assert.Contains("[analytics] unity CustomEvent buy_new_room ", bought);
		HostTests.Run("send GameScene InitCageCells", "wait 0.5", "tap cagesDialogScript/uiGrid/Cage 0/cageBtn", "wait 1");

		DogAI bella = Dog("Bella");
		string rooms = HostTests.Run("tap " + bella.name, "wait 0.5", "tap dogInfoNewDialog/moveBtn", "wait 0.5", "tap alertDialogScript/okButton", "wait 0.5", "show cagesSwitchDialogScript/uiGrid");
		Assert.Contains("roomName \"Garden room\"", rooms);
		string moved = HostTests.Run("tap cagesSwitchDialogScript/uiGrid/Cage 1/cageBtn", "wait 1");
		Assert.False(GameScene.instance.loadingDialogDynamic.isOpen);
		Assert.Contains("[analytics] firebase LogEvent creature_move ", moved);
		Assert.Contains("[analytics] devtodev CustomEvent creature_move ", moved);
		Assert.Contains("[analytics] unity CustomEvent creature_move ", moved);
		Assert.Single(DataManager.GetInstanse().birdObjects);

		Assert.Contains("nameLabel \"Sofa\"", HostTests.Run("tap Item 3", "wait 0.5", "show Item Properties Panel/Small"));
		HostTests.Run("tap Item Properties Panel/Small/moveBtn", "wait 0.5", "tap cagesSwitchDialogScript/uiGrid/Cage 1/cageBtn", "wait 1");
		Assert.Null(GameScene.instance.GetItemById("3"));
		Assert.Equal(2, DataManager.GetInstanse().userData.cages[1].itemDataList.Count + DataManager.GetInstanse().userData.cages[1].birdDataList.Count);

		// The Attic's level is not reached; the question asked over that message shows whole.
		Assert.Contains("description \"You will be able to buy this room at Level 3.\"", HostTests.Run("send GameScene InitCageCells", "wait 0.5", "tap cagesDialogScript/uiGrid/Cage 2/cageBtn", "wait 0.5", "show alertDialogScript"));
		HostTests.Run("tap cagesDialogScript/uiGrid/Cage 1/setDefaultBtn", "wait 0.5");
		Assert.True(GameScene.instance.alertDialogScript.IsReady);
		Assert.Equal(Vector3.one, GameScene.instance.alertDialogScript.transform.localScale);
		// Set as the 1st room, the Garden comes first in the move list and Banjo moves into it.
		HostTests.Run("tap alertDialogScript/okButton", "wait 1", "back", "wait 0.5");
		HostTests.Run("tap " + Dog("Banjo").name, "wait 0.5", "tap dogInfoNewDialog/moveBtn", "wait 0.5", "tap alertDialogScript/okButton", "wait 0.5", "tap cagesSwitchDialogScript/uiGrid/Cage 0/cageBtn", "wait 1");
		Assert.Empty(DataManager.GetInstanse().birdObjects);
		Assert.Equal(2, DataManager.GetInstanse().userData.cages[0].birdDataList.Count);
	}

	[Fact]
	public void TheRoomsCoinsFlyToTheHUDAndLast()
	{
		SignUp();
		// The dogs have earned 20 and 10 coins.
		Dog("Bella").GetComponent<CurrencyCollector>().walletBudget = 20;
		Dog("Banjo").GetComponent<CurrencyCollector>().walletBudget = 10;
		HostTests.Run("send roomMenuDialogScript Show false", "wait 0.5");
		Assert.Contains("AnimateCoinPrefab(Clone)", HostTests.Run("tap roomMenuDialogScript/roomCollectBtn", "wait 0.2", "show mainUIPnael"));
		Assert.Contains("coinsLabel \"530\"", HostTests.Run("wait 1", "show GameScene/coinsLabel"));
		Assert.DoesNotContain("AnimateCoinPrefab(Clone)", HostTests.Run("show mainUIPnael"));

		HostTests.Run("back", "wait 0.5");
		Assert.Contains("coinsLabel \"530\"", Restart("wait 2", "show GameScene/coinsLabel"));
		// A dog earns its 50 coins in an hour, on screen and in what the server keeps: the seconds since the claim earned less than a coin.
		Assert.True(Dog("Bella").dogData.collectedAmount < 1);
	}

	[Fact]
	public void ARoomIsRenamedButNotToNothingAndUpgradedForGood()
	{
		SignUp();
		string renamed = HostTests.Run("send GameScene RenameCageBtnClick", "wait 0.5", "type renameCageScript/input ", "send renameCageScript Rename", "wait 0.5",
			"type renameCageScript/input Den", "send renameCageScript Rename", "wait 0.5", "show GameScene/cageNameLabel");
		Assert.Contains("Toast: You have to write something", renamed);
		Assert.Contains("cageNameLabel \"Den\"", renamed);

		string upgrade = HostTests.Run("send roomMenuDialogScript UpgradeRoom", "wait 0.5", "show roomUpgradeDialog", "tap roomUpgradeDialog/infoBtn", "wait 0.5", "show cageUpgradeDialog/itemsGrid");
		Assert.DoesNotContain("cant be this type", upgrade);
		Assert.Contains("priceLabel \"200\"", upgrade);
		Assert.Contains("levelLabel \"Level 3\"", upgrade);
		string upgraded = HostTests.Run("tap cageUpgradeDialog/closeBtn", "wait 0.5", "tap roomUpgradeDialog/upgradeBtn", "wait 0.5");
		Assert.All(new[] { "firebase LogEvent", "devtodev CustomEvent", "unity CustomEvent" }, sender => Assert.Contains("[analytics] " + sender + " upgrade_room ", upgraded));
		Assert.Contains("coinsLabel \"300\"", HostTests.Run("show GameScene/coinsLabel"));
		// The room's coins are capped by its new level's 500 at once.
		Assert.Contains("collectVal \"0 / 500\"", HostTests.Run("send roomMenuDialogScript Show false", "wait 0.5", "show roomMenuDialogScript/collectVal", "back", "wait 0.5"));

		Restart("wait 2");
		Assert.Equal(2, DataManager.GetInstanse().GetUserCurCage().level);
		Assert.Equal("Den", DataManager.GetInstanse().GetUserCurCage().name);
	}

	[Fact]
	public void TheOvenCooksAnOrderThatIsClaimedThenUpgradesAndIsSpedUpForGood()
	{
		SignUp();
		Assert.Contains("levelLabel \"LV. 1\"", HostTests.Run("send GameScene OvenBtnClick", "wait 0.5", "show foodDeliveryDialog/levelLabel"));
		string cooked = HostTests.Run("tap foodDeliveryDialog/orderBtn", "wait 4", "show foodDeliveryDialog/foodLabel", "tap foodDeliveryDialog/tapToClaimBtn", "wait 0.5", "show GameScene/foodLabel", "show GameScene/coinsLabel");
		Assert.Contains("foodLabel \"8\"", cooked);
		Assert.Contains("foodLabel \"58\"", cooked);
		Assert.Contains("coinsLabel \"490\"", cooked);

		HostTests.Run("tap foodDeliveryDialog/upgradeBtn", "wait 0.5", "tap foodDeliveryDialog/upgradeBtn", "wait 0.5");
		Assert.Contains("speedUpPriceLbl \"1\"", HostTests.Run("show foodDeliveryDialog/speedUpPriceLbl"));
		HostTests.Run("tap foodDeliveryDialog/speedUpBtn", "wait 0.5");
		Assert.Contains("feathersLabel \"19\"", HostTests.Run("show GameScene/feathersLabel"));

		HostTests.Run("back", "wait 0.5");
		Restart("wait 2", "send GameScene OvenBtnClick", "wait 0.5");
		Assert.Equal(3, FoodDelivery.instance.currentContractData.level);
		Assert.Equal(0, FoodDelivery.instance.GetUpgradeRemainingTime());
	}
}
