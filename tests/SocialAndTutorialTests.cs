/*
 * Tests the profile, friends, gifts, the invite event, the news, the tutorial and visits by
 * scripting the game through HostTests commands and checking printed labels, toasts and the
 * player's data. Named and Collect are reused command scripts. Named names a new player so that
 * the friends dialog opens. Collect reads the room's coins before and after collecting. FriendsTab
 * runs a community search and returns the grid it shows. Some tests restart with HostTests.Start
 * or stop the game server to check what is kept and how a failure is handled. The Facebook test
 * resets its login flag in finally.
 */
using System;
using System.Linq;
using data;
using Facebook.Unity;
using manager;
using UnityEngine;
using Xunit;

// The profile, friends and gifts, Facebook's invite event, the news, the tutorial and visiting a friend.
public class SocialAndTutorialTests : ServerTest
{
	// A new player opens Neighbors, is asked for a name and gives one: the friends dialog opens.
	static readonly string[] Named = { "send GameScene/menuDialogScript FriendsBtnClick", "wait 0.5", "type renameUserScript/input Kim", "send renameUserScript RenameUser", "wait 1" };

	/// <summary>
	/// collectVal is shown before the collect and coinsLabel after it, so one output holds both the
	/// amount offered and the new total; it is used both on a visit and at home.
	/// </summary>
	static readonly string[] Collect = { "send roomMenuDialogScript Show false", "wait 0.5", "show roomMenuDialogScript/collectVal", "tap roomMenuDialogScript/roomCollectBtn", "wait 0.5", "show GameScene/coinsLabel", "back", "wait 0.5" };

	/// <summary>
	/// Returns the community grid's printout for the given name search.
	/// </summary>
	static string FriendsTab(string name)
	{
		// With no name, the tab's own search field lists random users.
		return HostTests.Run(name == "" ? "send communityTabScript InitCommunityView" : "send friendsDialogScript CommunityTabSelected " + name, "wait 0.5", "show friendsDialogScript/communityTabScript/gridView");
	}

	[Fact]
	public void ANamelessPlayerNamesHimselfAndSeesHisProfile()
	{
		HostTests.Play(GameStartTests.SignUp);
		// RenameUser with nothing typed must be refused with a toast and leave the friends dialog
		// closed.
		string empty = HostTests.Run("send GameScene/menuDialogScript FriendsBtnClick", "wait 0.5", "send renameUserScript RenameUser", "wait 0.5");
		Assert.Contains("Toast: You have to write something", empty);
		Assert.False(GameScene.instance.friendsDialogScript.IsOpen);
		// With the server down the rename fails: the loading screen goes, the dialog stays for another try.
		GameServer.Stop();
		HostTests.Run("type renameUserScript/input Kim", "send renameUserScript RenameUser", "wait 1");
		Assert.False(GameScene.instance.loadingDialogDynamic.isOpen);
		Assert.True(GameScene.instance.renameUserScript.IsOpen);
		// The server is started again on the port parsed from GAME_SERVER_URL so the retry below
		// reaches it.
		GameServer.Start(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port);

		string profile = HostTests.Run("type renameUserScript/input Kim", "send renameUserScript RenameUser", "wait 1", "show friendsDialogScript/profileTabScript");
		Assert.True(GameScene.instance.friendsDialogScript.IsOpen);
		// The shown name carries a trailing space after Kim and is matched as printed.
		Assert.Contains("userName \"Kim \"", profile);
		Assert.Contains("level \"1\"", profile);
		Assert.True(PreferenceManager.getInstance().HasName());

		// A social page pays its reward once; an avatar picked is stored.
		HostTests.Run("tap profileTabScript/fbLinkButton", "wait 0.5");
		// The second tap must pay nothing: the feather count is 25 after both taps.
		HostTests.Run("tap profileTabScript/fbLinkButton", "wait 0.5");
		Assert.Equal(25, DataManager.GetInstanse().userData.feather);
		HostTests.Run("tap profileTabScript/picture", "wait 0.5");
		// Ten avatars are listed; the third child, at index 2, is tapped and is stored as "3".
		Assert.Equal(10, GameScene.instance.avatarSelectDialog.grid.transform.childCount);
		GameObject third = GameScene.instance.avatarSelectDialog.grid.transform.GetChild(2).gameObject;
		EngineLoop.Tap(third.GetComponent<AvatarSelectItem>().selectItemBtn.gameObject);
		HostTests.Run("wait 0.5");
		Assert.Equal("3", DataManager.GetInstanse().userData.avatar);
	}

	[Fact]
	public void TheFriendsTabFindsUsersAndAnswersRequestsAndTheBadgeClears()
	{
		HostTests.Play(GameStartTests.SignUp);
		// The friends button (hidden below its level) carries the badge: a gift and requests wait.
		HostTests.Run("send GameScene/menuDialogScript Show false", "wait 0.5");
		// The badge object is read once here and checked again after the gift is claimed.
		GameObject badge = GameScene.instance.menuDialogScript.friendsBtn.GetComponent<menuNotifications.FriendNotification>().notification.gameObject;
		Assert.True(badge.activeSelf);
		HostTests.Run(Named);

		// Counts the output lines that hold an item: an empty search lists eight users.
		Assert.Equal(8, FriendsTab("").Split('\n').Count(line => line.Contains("friendItemPrefab(Clone)")));
		string found = FriendsTab("Anna");
		Assert.Contains("userName \"Anna\"", found);
		Assert.DoesNotContain("userName \"Max\"", found);
		// A name with no match leaves the grid with no item at all.
		Assert.DoesNotContain("friendItemPrefab(Clone)", FriendsTab("Nobody"));

		// Accepts the first received request, then removes the one now first, which empties the
		// received list.
		HostTests.Run("tap requestPanelScript/gridView/requestItemPrefab(Clone)/acceptBtn", "wait 0.5", "tap requestPanelScript/gridView/requestItemPrefab(Clone)/removeRequestBtn", "wait 0.5");
		// Only the accepted request adds a friend; the count is six and the new friend is last in
		// friendsDataList.
		Assert.Equal(6, DataManager.GetInstanse().userData.friendsDataList.Count);
		// The new friend comes with his rooms, to be visited.
		Assert.Equal("Lily's room", DataManager.GetInstanse().userData.friendsDataList.Last().Cages[0].name);
		Assert.Empty(FriendsManager.GetInstance().receivedRequestsList);
		// The request the player sent waits for an answer.
		Assert.Contains("waitingForResponseLbl \"Waiting...\"", HostTests.Run("show requestPanelScript/gridView"));

		// The received gift claimed: nothing waits any more, and the friends button's badge goes.
		HostTests.Run("send friendsDialogScript/giftGameObject SetGiftDialog", "wait 0.5", "send giftDialogScript ClaimGift", "wait 0.5", "tap giftClaimDialog/buyBtn", "wait 0.5");
		// A new player holds 500 coins, as the visit test shows, so the claimed gift brings the
		// total to 530.
		Assert.Equal(530, DataManager.GetInstanse().userData.coin);
		HostTests.Run("send GameScene/menuDialogScript Show false", "wait 0.5");
		Assert.False(badge.activeSelf);
		// The claimed gift is not offered again at the next start.
		HostTests.Start();
		HostTests.Run("wait 2");
		// After the restart the gift list is empty and coins are still 530, so the claim is not
		// paid a second time.
		Assert.Empty(DataManager.GetInstanse().userData.giftsList);
		Assert.Equal(530, DataManager.GetInstanse().userData.coin);
	}

	[Fact]
	public void GiftsGoToFriendsUpToTheCap()
	{
		HostTests.Play(GameStartTests.SignUp);
		HostTests.Run(Named);
		foreach (string friend in new[] { "Anna", "Max", "Sophie", "Leo", "Mia" })
		{
			FriendsTab(friend);
			// Each round waits 0.5 seconds in FriendsTab and 2.5 seconds here, so five rounds take
			// 15 seconds. The day then reads 23:59:45, and the assert matches only up to 23:59:4
			// to allow some slack.
			HostTests.Run("tap communityTabScript/gridView/friendItemPrefab(Clone)/giftBtn", "wait 2.5");
		}
		// After five gifts the limit label reads 0/5.
		Assert.Contains("giftLimitLabel \"0/5\"", HostTests.Run("show friendsDialogScript/friendsTabScript"));
		FriendsTab("Anna");
		// The refusal tells when the day's gifting period ends, counted on through the 15 seconds the gifts took.
		Assert.Contains("Toast: You can leave a gift\nagain in 23:59:4", HostTests.Run("tap communityTabScript/gridView/friendItemPrefab(Clone)/giftBtn", "wait 0.5"));
		// Each friend who got a gift is blocked from another, five in all.
		Assert.Equal(5, DataManager.GetInstanse().userData.giftBlockedFriends.Count);
		// Both info dialogs are opened in one run and their texts are read from the same output.
		string info = HostTests.Run("send friendsTabScript FriendInfoBtnClick", "wait 0.5", "show friendInfoDialog/infoText", "send friendsTabScript GiftInfoBtnClick", "wait 0.5", "show giftInfoDialog/descriptionLabel");
		Assert.Contains("infoText \"Neighbors are other players:", info);
		Assert.Contains("descriptionLabel \"You can send and receive gifts from your neighbors.\"", info);
	}

	[Fact]
	public void SignedInTheInviteDialogShowsTheEventStepsAndAReachedStepIsClaimed()
	{
		// Logged out, the profile offers the Facebook sign-in, which stays logged out.
		HostTests.Play(GameStartTests.SignUp);
		HostTests.Run(Named);
		// A logged-out profile hides the invite button.
		Assert.False(GameScene.instance.friendsDialogScript.profileTabScript.inviteBtn.gameObject.activeSelf);
		Assert.Contains("Facebook sign-in failed", HostTests.Run("send profileTabScript FBLogIn", "wait 0.5"));

		// The logged-in flag is set before a new game is played so the profile is built signed in;
		// finally clears the flag whatever the asserts do.
		FB.SetLoggedInForTest(true);
		try
		{
			HostTests.Play(GameStartTests.SignUp);
			HostTests.Run(Named);
			string steps = HostTests.Run("tap profileTabScript/inviteBtn", "wait 0.5", "show facebookInviteDialog/eventProgress");
			Assert.True(GameScene.instance.facebookInviteDialog.IsOpen);
			Assert.Contains("titleLabel \"Invite friends\"", steps);
			ProgressStep first = GameObject.Find("eventProgress/stepsGrid/Step 1").GetComponent<ProgressStep>();
			// At the start only step one can be claimed, not step two.
			Assert.True(first.canClaim);
			Assert.False(GameObject.Find("eventProgress/stepsGrid/Step 2").GetComponent<ProgressStep>().canClaim);

			// ShowStepRewardView is sent first so the reward view exists to be tapped.
			HostTests.Run("send eventProgress/stepsGrid/Step 1 ShowStepRewardView", "tap Step 1/stepRewardView", "wait 0.5");
			Assert.Equal(1, first.userProgressiveStep.claimed);
			// The claim marks the step claimed, brings the feathers to 25 and gives the step the
			// done border.
			Assert.Equal(25, DataManager.GetInstanse().userData.feather);
			Assert.Equal("bar-done", first.stepBorder.spriteName);
		}
		finally
		{
			FB.SetLoggedInForTest(false);
		}
	}

	[Fact]
	public void TheNewsListItsItemsAndATutorialCardsNewsPagesThroughItsCards()
	{
		HostTests.Play(GameStartTests.SignUp);
		// A new player's news badge stays on until the news dialog opens.
		Assert.True(GameScene.instance.newsInfoBg.gameObject.activeSelf);
		string news = HostTests.Run("send GameScene/menuDialogScript NewsBtnClick", "wait 0.5", "show newsDialog/gridView");
		Assert.False(GameScene.instance.newsInfoBg.gameObject.activeSelf);
		Assert.Contains("title \"Visit your neighbors\"", news);
		Assert.Contains("title \"How to grow a puppy\"", news);

		string cards = HostTests.Run("tap newsDialog/gridView/newsItemPrefab(Clone)/tutorialBtn", "wait 0.5", "show tutorialDialogDynamic/tutorialObjects");
		Assert.True(GameScene.instance.tutorialDialogDynamic.IsOpen);
		Assert.Contains("text \"Feed it to fill its level bar.\"", cards);
		Transform row = GameScene.instance.tutorialDialogDynamic.tutorialObjects.transform;
		// The card width is the x distance between the first two cards; it must be positive for
		// the paging checks to mean anything.
		float card = row.GetChild(1).position.x - row.GetChild(0).position.x;
		Assert.True(card > 0);
		float start = row.position.x;
		HostTests.Run("tap tutorialObjects/Dynamic Tutorial Item(Clone)/rightBtn", "wait 0.5");
		// Right shifts the row left by one card width, compared to three decimal places; left
		// brings it back to the start.
		Assert.Equal(start - card, row.position.x, 3);
		HostTests.Run("tap tutorialObjects/Dynamic Tutorial Item(Clone)/leftBtn", "wait 0.5");
		Assert.Equal(start, row.position.x, 3);

		// The news read, the badge stays off at the next start; news newer than the last read bring it back.
		HostTests.Start();
		HostTests.Run("wait 3");
		Assert.False(GameScene.instance.newsInfoBg.gameObject.activeSelf);
		// The last-read release date is set back to this value so that the news counts as newer at
		// the next start.
		PreferenceManager.getInstance().SetLastNewsReleasedDate(1700000000);
		HostTests.Start();
		HostTests.Run("wait 3");
		Assert.True(GameScene.instance.newsInfoBg.gameObject.activeSelf);
	}

	[Fact]
	public void TheTutorialShowsItsBubblesAndGuideAndEndsPassed()
	{
		// The first bubble shows at the start and asks for the petting that the next step waits for.
		Assert.Contains("emptyLabel \"Dog World is all about caring. Tickle your pets to keep them happy!\"", HostTests.Play(GameStartTests.SignUp) + HostTests.Run("show tutorialBubbleScript/emptyLabel"));
		// The first More tap must not reach the food bubble yet, because that bubble waits for the
		// petting.
		Assert.DoesNotContain("Make sure", HostTests.Run("tap tutorialBubbleScript/moreButton", "wait 1", "show tutorialBubbleScript/emptyLabel"));
		DogAI dog = DataManager.GetInstanse().birdObjects[0].GetComponent<DogAI>();
		// The first dog's happy is set to 0 before the drag across it.
		dog.dogData.happy = 0;
		Assert.Contains("emptyLabel \"Make sure they have enough food when you leave.\"", HostTests.Run("drag " + dog.name + " 600 360 760 360 1", "wait 0.5", "show tutorialBubbleScript/emptyLabel"));
		// The second More ends the bubbles and hands over to the guide text on GameScene.
		Assert.Contains("tutorialBubbleText \"Your room is ready. Have fun with your dogs!\"", HostTests.Run("tap tutorialBubbleScript/moreButton", "wait 3", "show GameScene/tutorialBubbleText"));
		Assert.True(GameScene.instance.isTutorialGuideOpen);

		// Tapping the room name label ends the guide: the tutorial is marked passed and tutorial
		// mode is left.
		HostTests.Run("tap GameScene/cageNameLabel", "wait 0.5");
		Assert.True(PreferenceManager.getInstance().IsTutorialPassed());
		Assert.False(InputController.instance.isTutorialMode);
		Assert.False(GameScene.instance.tutorialBubbleScript.IsOpen);
		string menu = HostTests.Run("send GameScene/menuDialogScript Show false", "wait 0.5", "show GameScene/menuDialogScript");
		// The menu prints its children indented, and decorBtn and almanacBtn now appear among
		// them.
		Assert.Contains("\n  decorBtn\n", menu);
		Assert.Contains("\n  almanacBtn\n", menu);
	}

	[Fact]
	public void AVisitShowsTheFriendsRoomsAndHomeBringsTheShopBack()
	{
		HostTests.Play(GameStartTests.SignUp);
		HostTests.Run(Named);
		// The player's own dogs hold 40 coins each.
		foreach (GameObject dog in DataManager.GetInstanse().birdObjects)
		{
			// Both collectedAmount and the CurrencyCollector's walletBudget are set, 40 for each
			// dog.
			dog.GetComponent<DogAI>().dogData.collectedAmount = 40;
			dog.GetComponent<CurrencyCollector>().walletBudget = 40;
		}
		FriendsTab("Anna");
		// During the visit the shop button is labelled Home.
		string visit = HostTests.Run("tap communityTabScript/gridView/friendItemPrefab(Clone)/visitBtn", "wait 0.5", "send GameScene/menuDialogScript Show false", "wait 0.5", "show GameScene/cageNameLabel", "show GameScene/menuDialogScript/shopLabel");
		Assert.Contains("cageNameLabel \"Anna's living room\"", visit);
		Assert.Contains("shopLabel \"Home\"", visit);
		// Anna's first room holds only Rex.
		Assert.Equal("Rex", DataManager.GetInstanse().birdObjects.Single().GetComponent<DogAI>().dogData.name);
		// Rex's coins are Anna's, and the player's are at home: the room panel has none to collect.
		string collect = HostTests.Run(Collect);
		// The panel offers 0 of a 200 cap, and coins stay at the player's 500.
		Assert.Contains("collectVal \"0 / 200\"", collect);
		Assert.Contains("coinsLabel \"500\"", collect);
		Assert.DoesNotContain("Exception", collect);

		// Cage 1 in the room list is Anna's second room, which holds only Daisy.
		Assert.Contains("cageNameLabel \"Anna's garden\"", HostTests.Run("send GameScene/menuDialogScript CagesBtnClick", "wait 0.5", "tap cagesDialogScript/uiGrid/Cage 1/cageBtn", "wait 0.5", "show GameScene/cageNameLabel"));
		Assert.Equal("Daisy", DataManager.GetInstanse().birdObjects.Single().GetComponent<DogAI>().dogData.name);

		// Tapping the shop button, labelled Home during the visit, returns to the player's living
		// room and its two dogs.
		string home = HostTests.Run("send GameScene/menuDialogScript Show false", "wait 0.5", "tap GameScene/menuDialogScript/shopBtn", "wait 0.5", "show GameScene/cageNameLabel");
		Assert.Contains("cageNameLabel \"Living room\"", home);
		Assert.Equal(2, DataManager.GetInstanse().birdObjects.Count);
		// Home, the dogs' coins are counted and paid once.
		collect = HostTests.Run(Collect);
		// Two dogs at 40 each give 80 of the 200 cap, and 500 + 80 = 580.
		Assert.Contains("collectVal \"80 / 200\"", collect);
		Assert.Contains("coinsLabel \"580\"", collect);
		// Back home, the same button opens the shop again.
		HostTests.Run("send GameScene/menuDialogScript Show false", "wait 0.5", "tap GameScene/menuDialogScript/shopBtn", "wait 0.5");
		Assert.True(GameScene.instance.ShopDialogScript.IsOpen);
	}
}
