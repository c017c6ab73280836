using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using data;
using manager;
using UnityEngine;
using util;
using Xunit;

// Quests, experience and levels, the rate dialog, breeding, goals and the daily reward, with the game server's stand-in running on this machine.
public class QuestsAndLevelsTests : ServerTest
{
	// Changes the stored player while the server is down, as time passing would.
	static void ChangeStoredPlayer(Action<JsonObject> change)
	{
		GameServer.Stop();
		string file = Path.Combine(Environment.GetEnvironmentVariable("GAME_SERVER_STATE"), "state.json");
		JsonObject state = (JsonObject)JsonNode.Parse(File.ReadAllText(file));
		change((JsonObject)state["profile"]["user_info"]);
		File.WriteAllText(file, state.ToJsonString());
		GameServer.Start(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port);
	}

	// The first story quest with its dog: started, sped up with diamonds and claimed.
	static readonly string[] FirstStoryQuest = { "send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/questGridView/gene1", "tap questStoryDialog/startBtn", "wait 0.5",
		"send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/storyQuestSpeedUpBtn", "wait 0.5", "tap questStoryDialog/claimBtn", "wait 1" };

	// The quest's level up to level 7 brings the rate dialog.
	static readonly string[] ToTheRateDialog = { "tap goalCompleteDialogScript/okBtn", "wait 0.5", "tap questCompleteDialogScript/okBtn", "wait 0.5", "tap levelUpDialogScript/okButton", "wait 0.5" };

	// The program starts again; the game's singletons start over, as in a new process.

	// A player whose tutorial is behind him, with the stored level and experience.
	static void StartPastTheTutorial(int level, int experience)
	{
		HostTests.Play(GameStartTests.SignUp);
		PreferenceManager.getInstance().SetTutorialPassed(true);
		ChangeStoredPlayer(user => { user["level"] = level; user["experience"] = experience; });
		HostTests.Start();
		HostTests.Run("wait 2");
	}

	[Fact]
	public void AStoryQuestIsStartedSpedUpAndClaimedAndADailyQuestToo()
	{
		// The tutorial's first bubble, which holds the back key while it shows, is tapped away.
		HostTests.Play(GameStartTests.SignUp);
		HostTests.Run("tap tutorialBubbleScript/moreButton", "wait 1");
		// Its slot is empty: the quest can't start.
		Assert.Contains("Toast: All slots must be occupied", HostTests.Run("send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/startBtn", "wait 0.5"));
		string slot = HostTests.Run("tap questStoryDialog/questGridView/gene1", "show questStoryDialog/selectedQuestDogsGrid");
		Assert.Contains("nameLabel \"Bella\"", slot);
		Assert.Contains("nameLabel \"\"", HostTests.Run("send questStoryDialog/selectedQuestDogsGrid/selectedDogPrefab(Clone) RemoveBtnClick", "show questStoryDialog/selectedQuestDogsGrid"));

		Assert.Contains("coinsLabel \"490\"", HostTests.Run("tap questStoryDialog/questGridView/gene1", "tap questStoryDialog/startBtn", "wait 0.5", "show GameScene/coinsLabel"));
		Assert.True(DataManager.GetInstanse().GetAllDogs().Find(dog => dog.name == "Bella").inQuest);
		Assert.Contains("feathersLabel \"19\"", HostTests.Run("send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/storyQuestSpeedUpBtn", "wait 0.5", "show GameScene/feathersLabel"));
		// The speed-up lasts after the quit prompt and a restart.
		HostTests.Run("back", "wait 0.5", "back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		HostTests.Run("wait 3", "send GameScene QuestsBtnClick", "wait 0.5");
		Assert.Equal(0, QuestsManager.GetInstance().GetStoryQuestData().TimeRemaining);
		// The claim completed the first goal too, whose dialog comes first.
		string claimed = HostTests.Run("tap questStoryDialog/claimBtn", "wait 1", "show GameScene/coinsLabel", "tap goalCompleteDialogScript/okBtn", "wait 0.5", "show questCompleteDialogScript");
		Assert.Contains("coinsLabel \"590\"", claimed);
		Assert.Contains("questTitle \"First walk\"", claimed);

		// The quest's experience opened the daily quests (level 2); the first one takes 3 seconds.
		HostTests.Run("tap questCompleteDialogScript/okBtn", "wait 0.5", "send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/dailyQuestTabBtn", "wait 0.5", "tap questStoryDialog/questGridView/gene1", "tap questStoryDialog/dailyStartBtn", "wait 0.5");
		Assert.Contains("foodLabel \"70\"", HostTests.Run("wait 4", "send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/dailyQuestTabBtn", "wait 0.5", "tap questStoryDialog/dailyClaimBtn", "wait 1", "show GameScene/foodLabel"));

		// The day's set done, the wait for the next is sped up: the server starts the new set at once.
		ChangeStoredPlayer(user =>
		{
			user["feather"] = 200;
			user.Root["quests"]["daily_next_at"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 86400;
			foreach (JsonNode quest in user.Root["quests"]["user_quests"]["daily"].AsArray())
			{
				quest["is_completed"] = 1;
				quest["is_current_quest"] = 0;
			}
		});
		HostTests.Start();
		Assert.Contains("feathersLabel \"56\"", HostTests.Run("wait 3", "send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/dailyQuestTabBtn", "wait 0.5", "tap questStoryDialog/dailyQuestRemainingSpeedUpBtn", "wait 1", "show GameScene/feathersLabel"));
		HostTests.Run("back", "wait 0.5", "back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		HostTests.Run("wait 3");
		Assert.Equal(0, QuestsManager.GetInstance().dailyQuestRemainingTime);
	}

	[Fact]
	public void ExperienceRaisesTheLevelWithItsDialogAndTheServerKeepsIt()
	{
		StartPastTheTutorial(1, 0);
		string levelUp = HostTests.Run(FirstStoryQuest) + HostTests.Run("tap goalCompleteDialogScript/okBtn", "wait 0.5", "show GameScene/levelLabel", "show GameScene/expLabel", "tap questCompleteDialogScript/okBtn", "wait 0.5", "show levelUpDialogScript");
		Assert.Contains("levelLabel \"2\"", levelUp);
		Assert.Contains("expLabel \"0/150\"", levelUp);
		Assert.Contains("level \"2\"", levelUp);
		Assert.Contains("levelUpText \"Level Up!\"", levelUp);
		// The menu's neighbours button opens at level 2.
		Assert.True(GameScene.instance.menuDialogScript.friendsBtn.gameObject.activeSelf);
		HostTests.Run("tap levelUpDialogScript/okButton", "wait 0.5");
		Assert.False(GameScene.instance.levelUpDialogScript.IsOpen);

		HostTests.Start();
		Assert.Contains("levelLabel \"2\"", HostTests.Run("wait 2", "show GameScene/levelLabel"));
	}

	[Fact]
	public void AtTheRateLevelFiveStarsOpenTheStoreAndFewerOpenSupport()
	{
		StartPastTheTutorial(6, 3900);
		string rate = HostTests.Run(FirstStoryQuest) + HostTests.Run(ToTheRateDialog) + HostTests.Run("show rateDialogScript");
		Assert.Contains("levelLabel \"7\"", HostTests.Run("show GameScene/levelLabel"));
		Assert.Contains("star5", rate);
		// Three stars hand the rating to support.
		HostTests.Run("tap rateDialogScript/star3", "tap rateDialogScript/sendBtn", "wait 0.5");
		Assert.True(GameScene.instance.supportDialog.IsOpen);
		Assert.Equal(3, GameScene.instance.rateDialogScript.starBtnSprites.Count(star => star.gameObject.activeSelf));

		// Another gives five with the server down: the loading screen goes and nothing is rated.
		StartPastTheTutorial(6, 3900);
		HostTests.Run(FirstStoryQuest);
		HostTests.Run(ToTheRateDialog);
		GameServer.Stop();
		HostTests.Run("tap rateDialogScript/star5", "tap rateDialogScript/sendBtn", "wait 1");
		Assert.False(GameScene.instance.loadingDialogDynamic.isOpen);
		Assert.Equal(UtilConstants.APP_CAN_RATE, DataManager.GetInstanse().userData.appRateState);
		GameServer.Start(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port);

		// A third gives five: the store page opens and the server keeps the review state.
		StartPastTheTutorial(6, 3900);
		string store = HostTests.Run(FirstStoryQuest) + HostTests.Run(ToTheRateDialog) + HostTests.Run("tap rateDialogScript/star5", "tap rateDialogScript/sendBtn", "wait 1");
		Assert.Contains("OpenURL ", store);
		Assert.Contains("[analytics] unity CustomEvent rate_button_click ", store);
		Assert.Equal(UtilConstants.APP_RATED, DataManager.GetInstanse().userData.appRateState);
		HostTests.Start();
		HostTests.Run("wait 2");
		Assert.Equal(UtilConstants.APP_RATED, DataManager.GetInstanse().userData.appRateState);
	}

	[Fact]
	public void AGoalCountsAQuestIsClaimedWithItsRewardAndAnotherIsSkipped()
	{
		HostTests.Play(GameStartTests.SignUp);
		string goals = HostTests.Run("send GameScene GoalsBtnClick", "wait 0.5", "show goalsDialogScript");
		Assert.Contains("Title \"First quest\"", goals);
		Assert.Contains("Value \"0 / 1\"", goals);
		// Its show button leads to the story quest.
		HostTests.Run("tap goalsDialogScript/gridView/goalItemPrefab(Clone)/GoToItemBtn", "wait 0.5");
		Assert.True(GameScene.instance.questStoryDialog.IsOpen);

		string done = HostTests.Run(FirstStoryQuest.Skip(2).ToArray()) + HostTests.Run("show goalCompleteDialogScript");
		Assert.Contains("titleLabel \"First quest\"", done);
		goals = HostTests.Run("tap goalCompleteDialogScript/okBtn", "wait 0.5", "send GameScene GoalsBtnClick", "wait 0.5", "show goalsDialogScript");
		Assert.Contains("Value \"10 / 1000\"", goals);
		Assert.Contains("coinsLabel \"640\"", HostTests.Run("send goalsDialogScript/gridView/goalItemPrefab(Clone) InitClaim", "wait 0.5", "show GameScene/coinsLabel"));

		// Skipping the other costs 5 diamonds; then no goal is left.
		string skipped = HostTests.Run("send GameScene GoalsBtnClick", "wait 0.5", "tap goalsDialogScript/gridView/goalItemPrefab(Clone)/SkipBtn", "wait 0.5", "tap alertDialogScript/okButton", "wait 0.5", "show GameScene/feathersLabel", "show goalsDialogScript/emptyLabel");
		Assert.Contains("feathersLabel \"14\"", skipped);
		Assert.Contains("emptyLabel \"Level up to unlock more goals\"", skipped);
	}

	[Fact]
	public void TwoDogsBreedAreSpedUpAndClaimedAndTheCarouselsPuppyLeavesTheNurseryForAnotherRoom()
	{
		// The breed tab opens at level 3.
		HostTests.Play(GameStartTests.SignUp);
		// The living room is full (four grown dogs) and the garden room has space.
		ChangeStoredPlayer(user =>
		{
			user["level"] = 3;
			user["experience"] = 250;
			JsonArray rooms = (JsonArray)user["user_cages"], dogs = (JsonArray)rooms[0]["user_parrots"];
			foreach (int id in new[] { 101, 102 })
			{
				JsonObject dog = (JsonObject)dogs[0].DeepClone();
				dog["user_parrot_id"] = id;
				dogs.Add(dog);
			}
			rooms.Add(new JsonObject { ["user_cage_id"] = 2, ["cage_id"] = 2, ["order"] = 1, ["level"] = 1, ["name"] = "Garden room", ["user_items"] = new JsonArray(), ["themes"] = new JsonArray(), ["user_parrots"] = new JsonArray() });
		});
		HostTests.Start();
		HostTests.Run("wait 2", "send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/breedTabBtn", "wait 0.5");
		// Without a pair the wheel isn't offered.
		HostTests.Run("tap questStoryDialog/breedStartBtn", "wait 0.5");
		Assert.False(GameScene.instance.wheelSelectDialog.IsOpen);
		string wheel = HostTests.Run("tap questStoryDialog/questGridView/gene1", "tap questStoryDialog/questGridView/gene2", "tap questStoryDialog/breedStartBtn", "wait 0.5", "show wheelSelectDialog");
		Assert.Contains("points \"4\"", wheel);
		HostTests.Run("tap wheelSelectDialog/StartBtn", "wait 1.5");
		Assert.All(QuestsBreedManager.GetInstance().breedSelectedDogs, dog => Assert.True(dog.isBreeding && dog.breedTime > 0 && dog.breedTime < 60));
		// The parents walk to the nest on the room's floor; its panel's timer counts.
		Vector3 nestPosition = GameScene.instance.nest.transform.position;
		Assert.True(nestPosition.y == 0 && Mathf.Abs(nestPosition.x) < 3 && Mathf.Abs(nestPosition.z) < 3);
		DogAI[] parents = QuestsBreedManager.GetInstance().breedSelectedDogs.Select(dog => GameScene.instance.getBirdById(dog.userBirdId).GetComponent<DogAI>()).ToArray();
		Func<DogAI, bool> toNest = dog => Math.Abs(Vector3.Distance(dog.transform.position, nestPosition) - dog.agent.remainingDistance) < 0.05f;
		for (float waited = 0f; waited < 5f && !parents.All(toNest); waited += 0.5f)
		{
			HostTests.Run("wait 0.5");
		}
		Assert.All(parents, dog => Assert.True(toNest(dog)));
		string timer = HostTests.Run("tap nest", "wait 0.5", "show GameScene/nestPropetiesDialogScript/breedProgressTimerLabel");
		Assert.NotEqual(timer, HostTests.Run("wait 1", "show GameScene/nestPropetiesDialogScript/breedProgressTimerLabel", "back", "wait 0.5"));

		// The breeding lasts across a restart after the quit prompt.
		HostTests.Run("back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		HostTests.Run("wait 2");
		Assert.Equal(Nest.FULL_NEST, GameScene.instance.nest.nestState);
		parents = QuestsBreedManager.GetInstance().breedSelectedDogs.Select(dog => GameScene.instance.getBirdById(dog.userBirdId).GetComponent<DogAI>()).ToArray();
		string tab = HostTests.Run("send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/breedTabBtn", "wait 0.5", "show questStoryDialog/breedProgressTimerLabel", "tap questStoryDialog/breedSpeedupButton", "wait 0.5", "show GameScene/feathersLabel");
		Assert.Contains("breedProgressTimerLabel \"Breed Time: ", tab);
		Assert.Contains("feathersLabel \"19\"", tab);
		HostTests.Run("send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/breedTabBtn", "wait 0.5", "tap questStoryDialog/breedClaimBtn", "wait 0.5", "tap breedCompletedScript/okBtn", "wait 0.5");
		// The parents leave the nest.
		Assert.All(parents, dog => Assert.True(dog.GetInterruptionByType<BreedInterruption>().actionEnded));
		Assert.True(GameScene.instance.carouselDialog.IsOpen);
		// The prize is a dog of the pair's child gene (3).
		Assert.Equal(3, PreferenceManager.getInstance().GetCarouselRewardDogID());
		// A press starts the wheel and the next stops it on the prize; in tutorial mode it then hides itself.
		Assert.Contains("CreatePriceCard", HostTests.Run("send carouselDialog/carousel Pressed false", "wait 1", "send carouselDialog/carousel Pressed false", "wait 9.5"));
		Assert.False(GameScene.instance.carouselDialog.IsOpen);
		Assert.Equal(5, DataManager.GetInstanse().birdObjects.Count);
		BirdData puppy = DataManager.GetInstanse().birdObjects[4].GetComponent<DogAI>().dogData;
		Assert.Equal("3", puppy.birdId);
		// The puppy waits in the nursery; the living room is full, so the nest's panel offers the garden room.
		Assert.Same(puppy, GameScene.instance.nest.basketParrot);
		// It is still there after a restart.
		HostTests.Run("back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		HostTests.Run("wait 2");
		puppy = GameScene.instance.nest.basketParrot;
		Assert.Equal("3", puppy.birdId);
		string claimed = HostTests.Run("tap nest", "wait 0.5", "tap GameScene/nestPropetiesDialogScript/claimBasketBtn", "wait 0.5", "tap cagesSwitchDialogScript/uiGrid/Cage 1/cageBtn", "wait 1");
		Assert.Contains("Toast: Room change successful.", claimed);
		// Unity's sender builds the nurture event's parameters only.
		Assert.All(new[] { "firebase LogEvent", "devtodev CustomEvent" }, sender => Assert.Contains("[analytics] " + sender + " creature_nurture_end ", claimed));
		Assert.Null(GameScene.instance.nest.basketParrot);
		Assert.False(puppy.isBusket);
		Assert.Contains(puppy, DataManager.GetInstanse().userData.cages[1].birdDataList);
		Assert.False(GameScene.instance.loadingDialogDynamic.isOpen);
	}

	[Fact]
	public void TheNewDogOnSaleIsBoughtAndItsSaleRunsOut()
	{
		string sale = HostTests.Play(GameStartTests.SignUp.Take(4).ToArray()) + HostTests.Run("wait 1", "show GameScene/newDogBtn");
		Assert.Contains("timer \"00:0", sale);
		string bought = HostTests.Run("send GameScene NewDogBtnClick", "wait 0.5", "show newDogDialog/priceText", "tap newDogDialog/buyBtn", "wait 1", "show GameScene/feathersLabel");
		Assert.Contains("priceText \"15\"", bought);
		Assert.Contains("feathersLabel \"5\"", bought);
		Assert.Equal(3, DataManager.GetInstanse().birdObjects.Count);
		Assert.False(GameScene.instance.newDogBtn.activeSelf);
		// Bought, the sale does not come back after the quit prompt and a restart.
		HostTests.Run("back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		HostTests.Run("wait 2.5");
		Assert.False(GameScene.instance.newDogBtn.activeSelf);

		// Unbought, the sale ends after its 3 seconds.
		HostTests.Play(GameStartTests.SignUp);
		HostTests.Run("wait 2");
		Assert.False(GameScene.instance.newDogBtn.activeSelf);
	}

	[Fact]
	public void TheDailyRewardIsCollectedOnceAndTheNextDayIsOfferedADayLater()
	{
		// The first reward comes a day after signing up.
		Assert.Contains("not found: dailyRewardDialog", HostTests.Play(GameStartTests.SignUp) + HostTests.Run("show dailyRewardDialog"));
		ChangeStoredPlayer(user => user["daily_claimed_at"] = (long)user["daily_claimed_at"] - 86400);
		HostTests.Start();
		string dialog = HostTests.Run("wait 2", "show dailyRewardDialog");
		Assert.Contains("dayLabel \"Day 1\"", dialog);
		Assert.Contains("dayLabel \"Day 7\"", dialog);
		Assert.Contains("coinsLabel \"550\"", HostTests.Run("tap dailyRewardDialog/collectBtn", "wait 0.5", "show GameScene/coinsLabel"));

		// Today's reward is collected: the next start offers none.
		HostTests.Start();
		Assert.Contains("not found: dailyRewardDialog", HostTests.Run("wait 2", "show dailyRewardDialog"));

		ChangeStoredPlayer(user => user["daily_claimed_at"] = (long)user["daily_claimed_at"] - 86400);
		HostTests.Start();
		Assert.Contains("dayLabel \"Day 2\"", HostTests.Run("wait 2", "show dailyRewardDialog"));
		Assert.Contains("foodLabel \"70\"", HostTests.Run("tap dailyRewardDialog/closeBtn", "wait 0.5", "show GameScene/foodLabel"));
	}
}
