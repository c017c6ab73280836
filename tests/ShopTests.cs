using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using data;
using manager;
using UnityEngine;
using Xunit;

// The shop, the currency packs, the special offers, the chests and the almanac, opened from the bottom menu.
public class ShopTests : ServerTest
{
	static readonly string[] OpenShop = { "send GameScene/menuDialogScript Show false", "wait 0.5", "tap GameScene/menuDialogScript/shopBtn", "wait 0.5" };

	static JsonObject StoredUser() => (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("GAME_SERVER_STATE"), "state.json")))["profile"]["user_info"];

	[Fact]
	public void AnItemIsBoughtIntoTheRoomAndTheInventorySellsAndPutsUpWhatItHolds()
	{
		HostTests.Play(GameStartTests.SignUp);
		string bought = HostTests.Run(OpenShop.Concat(new[] { "tap ShopDialogScript/decorButton", "wait 0.5", "tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/buyBtn", "wait 0.5",
			"show itemBuyDialogScript/priceLabel", "tap itemBuyDialogScript/buyBtn", "wait 0.5", "show GameScene/coinsLabel", "show ShopDialogScript/shopPanelCoinLabel" }).ToArray());
		Assert.Contains("priceLabel \"200\"", bought);
		Assert.Contains("coinsLabel \"300\"", bought);
		Assert.Contains("shopPanelCoinLabel \"300\"", bought);
		Assert.Contains(DataManager.GetInstanse().GetUserCurCage().itemDataList, item => item.itemId == "10");
		// The sofa is one to a room.
		Assert.Contains("Toast: Item limit per room", HostTests.Run("tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/buyBtn", "wait 0.5"));

		// The inventory holds a sofa and a wall from the player's data: the sofa is sold, the wall put up.
		string sold = HostTests.Run("send GameScene/menuDialogScript Show false", "wait 0.5", "tap GameScene/menuDialogScript/inventoryBtn", "wait 0.5", "tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/buyBtn", "wait 0.5",
			"tap alertDialogScript/okButton", "wait 0.5", "show GameScene/coinsLabel", "send ShopDialogScript SetInventoryWall", "wait 0.5", "tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/buyBtn", "wait 0.5");
		Assert.Contains("coinsLabel \"380\"", sold);
		Assert.Equal("2", DataManager.GetInstanse().GetUserCurCage().getCurrentThemeByType("wall").themeId);
		// The Room tab: the free floor is the room's own, shown current.
		string themes = HostTests.Run(OpenShop.Concat(new[] { "tap ShopDialogScript/themeButton", "wait 0.5", "show ShopDialogScript/WrapContentGO" }).ToArray());
		Assert.Contains("dynamicLabel \"Current\"", themes);
		Assert.DoesNotContain("Exception", themes);

		// All of it lasts: the next start finds the sofa in the room, the wall up and the room's old wall in the inventory.
		HostTests.Start();
		Assert.Contains("coinsLabel \"380\"", HostTests.Run("wait 3", "show GameScene/coinsLabel"));
		Assert.Contains(DataManager.GetInstanse().GetUserCurCage().itemDataList, item => item.itemId == "10");
		Assert.Equal("2", DataManager.GetInstanse().GetUserCurCage().getCurrentThemeByType("wall").themeId);
		Assert.Empty(InventoryManager.GetInstance().GetInventoryItemsList());
		Assert.Equal("1", Assert.Single(InventoryManager.GetInstance().GetInventoryWalls()).themeId);
	}

	[Fact]
	public void TheDiamondPacksListAndBillingAnswersUnpaid()
	{
		HostTests.Play(GameStartTests.SignUp);
		string packs = HostTests.Run(OpenShop.Concat(new[] { "tap ShopDialogScript/shopPanelFeatherButton", "wait 0.5", "show buyFeathersDialog", "tap buyFeathersDialog/row2BuyBtn", "wait 0.5",
			"send buyFeathersDialog WatchVideo", "wait 0.5", "show GameScene/feathersLabel" }).ToArray());
		Assert.Contains("row2FeatherLabel \"60\"", packs);
		Assert.Contains("row2DollarSighLabel \"$2.99\"", packs);
		Assert.Contains("Purchase of diamonds_60 ($2.99) failed: not paid", packs);
		Assert.Contains("Toast: There are no available videos. Try again later.", packs);
		Assert.Contains("feathersLabel \"20\"", packs);
	}

	[Fact]
	public void TheOffersListRunOutAndADiamondBundleIsBoughtWhileAPaidOneIsRefused()
	{
		HostTests.Play(GameStartTests.SignUp);
		string listed = HostTests.Run("tap GameScene/specialOfferBtn", "wait 4", "show specialBundlesDialogScript/gridView");
		Assert.Contains("title \"Golden bundle\"", listed);
		Assert.Contains("title \"Pick your dog\"", listed);
		// The starter bundle had three seconds left.
		Assert.Contains("timerValue \"Last Chance\"", listed);
		// Opened again, the golden bundle's day still counts down one second a second.
		Assert.Contains("timerValue \"23:59:52\"", HostTests.Run("back", "wait 0.5", "tap GameScene/specialOfferBtn", "wait 4", "show specialBundlesDialogScript/gridView"));

		string bought = HostTests.Run("tap specialBundlesDialogScript/gridView/bundleItemPrefab(Clone)/buyBtn", "wait 0.5", "show GameScene/feathersLabel");
		Assert.Contains("feathersLabel \"10\"", bought);
		Assert.Equal(2, DataManager.GetInstanse().userData.GetUserCardById(3).count);
		Assert.Equal(1, ChestManager.GetInstance().userChestCount[2].count);
		Assert.False(GameScene.instance.specialBundlesDialogScript.IsOpen);
		Assert.True(StoredUser()["user_offers_new"].AsArray().First(o => o["offer_id"].ToString() == "1")["ends_at"].GetValue<long>() <= DateTimeOffset.UtcNow.ToUnixTimeSeconds());

		string refused = HostTests.Run("tap GameScene/specialOfferBtn", "wait 0.5", "show specialBundlesDialogScript/gridView/bundleItemPrefab(Clone)/title", "tap specialBundlesDialogScript/gridView/bundleItemPrefab(Clone)/buyBtn", "wait 0.5");
		Assert.Contains("title \"Starter bundle\"", refused);
		Assert.Contains("Purchase of starter_bundle ($1.99) failed: not paid", refused);
		Assert.Equal(2, SpecialOfferManager.GetInstance().offerDataList.Count);

		// The pack won stays held unopened after the quit prompt and a restart.
		HostTests.Run("back", "wait 0.5", "back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		HostTests.Run("wait 3");
		Assert.Contains("chestOpenCountLabel \"1\"", HostTests.Run(OpenShop.Concat(new[] { "tap ShopDialogScript/cashBtn", "wait 0.5", "show ShopDialogScript/WrapContentGO" }).ToArray()));
	}

	[Fact]
	public void TheGoldenPackIsBoughtOpenedAndClaimedAndTheFreePackWantsAnAd()
	{
		HostTests.Play(GameStartTests.SignUp);
		string packs = HostTests.Run(OpenShop.Concat(new[] { "tap ShopDialogScript/cashBtn", "wait 0.5", "tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/chestWatchButton", "wait 0.5",
			"tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/chestBuyButton", "wait 0.5", "show alertDialogScript/description", "tap alertDialogScript/okButton", "wait 0.5",
			"show GameScene/feathersLabel", "show GameScene/coinsLabel", "show packDialog/gridView" }).ToArray());
		Assert.Contains("Toast: There are no available videos. Try again later.", packs);
		Assert.Contains("description \"Are you sure you want to buy this pack for 10 diamonds?\"", packs);
		Assert.Contains("feathersLabel \"10\"", packs);
		Assert.Contains("coinsLabel \"800\"", packs);
		Assert.Contains("cardName \"Golden Labrador\"", packs);
		HostTests.Run("tap packDialog/claimBtn", "wait 0.5");
		Assert.False(GameScene.instance.packDialog.IsOpen);

		// The second pack takes the last diamonds; a third asks for more diamonds.
		HostTests.Run("tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/chestBuyButton", "wait 0.5", "tap alertDialogScript/okButton", "wait 0.5", "tap packDialog/claimBtn", "wait 0.5",
			"tap ShopDialogScript/WrapContentGO/flingerItemPrefab(Clone)/chestBuyButton", "wait 0.5", "tap alertDialogScript/okButton", "wait 0.5");
		Assert.True(GameScene.instance.buyFeathersDialog.IsOpen);
		Assert.Equal(4, StoredUser()["user_cards"].AsArray().Single(c => c["card_id"].GetValue<int>() == 3)["count"].GetValue<int>());

		// With eight golden labrador cards, Nurture brings the dog; the dog, the cards spent and the unlock last.
		DataManager.GetInstanse().userData.GetUserCardById(3).count = 8;
		HostTests.Run(new[] { "back", "wait 0.5" }.Concat(OpenShop).Concat(new[] { "tap ShopDialogScript/birdButton", "wait 0.5" }).ToArray());
		EngineLoop.Tap(GameScene.instance.ShopDialogScript.GetComponentsInChildren<FlingerItem>().Single(item => item.cardNurtureButton.gameObject.activeSelf).cardNurtureButton.gameObject);
		HostTests.Run("wait 1", "back", "wait 0.5", "back", "wait 0.5", "back", "wait 0.5", "back", "wait 0.5");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
		HostTests.Start();
		HostTests.Run("wait 3");
		Assert.Equal(3, DataManager.GetInstanse().birdObjects.Count);
		Assert.Equal(0, DataManager.GetInstanse().userData.GetUserCardById(3).count);
		Assert.True(DataManager.GetInstanse().userData.CheckIfPetIsUnlocked("3"));
	}

	[Fact]
	public void TheAlmanacFiltersItsBreedsShowsTheBreedingTipAndTheMiniShopSellsACard()
	{
		HostTests.Play(GameStartTests.SignUp);
		// The tutorial keeps the almanac button hidden; this player has done it.
		InputController.GetInstance().isTutorialMode = false;
		string hounds = HostTests.Run("send GameScene/menuDialogScript Show false", "wait 0.5", "tap GameScene/menuDialogScript/almanacBtn", "wait 0.5", "tap almanacDialog/dogHoundBtn", "wait 0.5", "show almanacDialog/almanacItemsGrid");
		Assert.Equal(2, hounds.Split("AlmanacItem(Clone)").Length - 1);
		// The categories are one group: one tap on All turns Hound off and shows all.
		Assert.Contains("capacity \"2/3\"", HostTests.Run("tap almanacDialog/dogAllBtn", "wait 0.5", "show almanacDialog/capacity", "tap almanacDialog/dogHoundBtn", "wait 0.5"));
		// The first stars item holds one star: the one-star hound is left; picking it again shows all.
		string oneStar = HostTests.Run("tap almanacDialog/selectStarsBtn", "tap almanacDialog/selectStarsGrid/SelectStarsItem(Clone)/selectBtn", "wait 0.5", "show almanacDialog/almanacItemsGrid");
		Assert.Equal(1, oneStar.Split("AlmanacItem(Clone)").Length - 1);
		HostTests.Run("tap almanacDialog/selectStarsBtn", "tap almanacDialog/selectStarsGrid/SelectStarsItem(Clone)/selectBtn", "wait 0.5");
		string golden = HostTests.Run("type almanacDialog/searchInput gold", "tap almanacDialog/searchBtn", "wait 0.5", "show almanacDialog/almanacItemsGrid");
		Assert.Equal(1, golden.Split("AlmanacItem(Clone)").Length - 1);

		// The golden labrador's card: its gene comes from either order of its parents' genes.
		Assert.Contains("title \"GOLDEN LABRADOR\"", HostTests.Run("tap almanacDialog/almanacItemsGrid/AlmanacItem(Clone)/itemBtn", "wait 0.5", "show birdInfoDialog/title"));
		BirdInfoDialog card = GameScene.instance.birdInfoDialog;
		Assert.Equal(new[] { "gene_1", "gene_2", "gene_2", "gene_1" }, new[] { card.tipFirstCoupleLeft.spriteName, card.tipFirstCoupleRight.spriteName, card.tipSecondCoupleLeft.spriteName, card.tipSecondCoupleRight.spriteName });

		// The pick-your-dog offer lists the locked breeds; the unlock pays its diamonds and the card comes.
		HostTests.Run("back", "wait 0.5", "back", "wait 0.5", "tap GameScene/specialOfferBtn", "wait 0.5");
		SpecialBundleItem pick = GameScene.instance.specialBundlesDialogScript.GetComponentsInChildren<SpecialBundleItem>().Single(item => item.title.text == "Pick your dog");
		EngineLoop.Tap(pick.buyBtn.gameObject);
		string unlocked = HostTests.Run("wait 0.5", "tap almanacDialog/almanacItemsGrid/AlmanacItem(Clone)/itemBtn", "wait 0.5", "tap birdInfoDialog/unlockDog", "wait 0.5", "show GameScene/feathersLabel");
		Assert.Contains("feathersLabel \"10\"", unlocked);
		Assert.True(GameScene.instance.cardDialog.IsOpen);
		Assert.Equal(1, DataManager.GetInstanse().userData.GetUserCardById(3).count);
	}
}
