/*
 * Drives the game through HostTests text commands (send a message to an object, tap, type, wait,
 * show an object's labels, back) and asserts on the printed output and on live scene objects. Each
 * test begins with a new player from GameStartTests.SignUp. Some tests call HostTests.Start to
 * start the game again and check what was kept. Output is matched as a label name followed by its
 * quoted text, and as prefixed lines such as Toast, SendMail, [notification] and [analytics].
 */
using System;
using data;
using UnityEngine;
using Xunit;

// The settings: the language, support once a day, notifications, sound; and the analytics events.
public class SettingsTests : ServerTest
{
	/// <summary>
	/// Sends SettingsBtnPressed to the GameScene object; callers follow it with a one-second wait
	/// so the dialog is open before they tap inside it.
	/// </summary>
	public static readonly string OpenSettings = "send GameScene SettingsBtnPressed";

	[Fact]
	public void TheSecondLanguageShowsInTheSettingsAfterTheRestartItCauses()
	{
		HostTests.Play(GameStartTests.SignUp);
		// The English title is checked before the language changes, so the German asserts below
		// show a change.
		Assert.Contains("title \"Settings\"", HostTests.Run(OpenSettings, "wait 1", "show settingsDialog/title"));
		// Help opens over the game and the back key closes it.
		HostTests.Run("tap settingsDialog/helpBtn", "wait 1");
		Assert.True(GameScene.instance.helpDialog.IsOpen);
		HostTests.Run("back", "wait 0.5");
		Assert.False(GameScene.instance.helpDialog.IsOpen);
		// The settings are opened again after the help round so that the language button can be
		// tapped next.
		HostTests.Run(OpenSettings, "wait 1");

		// The languages list starts with the second language, German.
		HostTests.Run("tap settingsDialog/languageBtn", "wait 1", "tap languagesSelectDialog/uiGrid/languagePrefab(Clone)/itemBtn", "wait 3");
		// The three-second wait after picking the language covers the restart it causes, and the
		// settings must then be opened again.
		string settings = HostTests.Run(OpenSettings, "wait 1", "show settingsDialog");
		Assert.Contains("title \"Einstellungen\"", settings);
		Assert.Contains("musicText \"Musik\"", settings);
		Assert.Contains("languageTxt \"Sprache\"", settings);
		// Outside the settings too: the menu, the shop, the quests and a toast.
		string german = HostTests.Run("tap settingsDialog/closeBtn", "wait 0.5", "send GameScene/menuDialogScript Show false", "wait 0.5", "show GameScene/menuDialogScript/breedLabel", "tap GameScene/menuDialogScript/shopBtn", "wait 1", "show ShopDialogScript/featuredLabel",
			"back", "wait 0.5", "send GameScene QuestsBtnClick", "wait 1", "show questStoryDialog/rewardText", "back", "wait 0.5", "send GameScene RenameCageBtnClick", "wait 0.5", "type renameCageScript/input ", "send renameCageScript Rename", "wait 0.5");
		// Each label lives in a different dialog, so the German must reach every screen and not
		// only the settings.
		Assert.Contains("breedLabel \"Züchten\"", german);
		Assert.Contains("featuredLabel \"Empfohlen\"", german);
		Assert.Contains("rewardText \"Belohnung\"", german);
		// The rename input gets an empty text before Rename is sent, which raises this toast and
		// shows that messages built in code are translated too.
		Assert.Contains("Toast: Du musst etwas eingeben", german);
	}

	[Fact]
	public void SupportSendsOneMailADayAlsoAcrossARestart()
	{
		HostTests.Play(GameStartTests.SignUp);
		// The SendMail line carries the typed title as title=, which is what the next assert
		// matches.
		string sent = HostTests.Run(OpenSettings, "wait 1", "tap settingsDialog/supportBtn", "wait 1", "type supportDialog/titleInput Lost dog", "type supportDialog/detailInput My labrador is gone", "tap supportDialog/submitBtn", "wait 1");
		Assert.Contains("SendMail: ", sent);
		Assert.Contains("title=Lost dog", sent);

		// A restart drops all in-memory state, so the one-mail-a-day limit must come from kept
		// data.
		HostTests.Start();
		string again = HostTests.Run("wait 3", OpenSettings, "wait 1", "tap settingsDialog/supportBtn", "wait 1");
		// With today's mail already sent, the button is disabled, so the tap opens no dialog and
		// sends no mail.
		Assert.False(GameScene.instance.settingsDialog.supportBtn.isEnabled);
		Assert.False(GameScene.instance.supportDialog.IsOpen);
		Assert.DoesNotContain("SendMail: ", again);
	}

	[Fact]
	public void AQuestUnderWayIsNotifiedOnlyWhileNotificationsAreOn()
	{
		HostTests.Play(GameStartTests.SignUp);
		// Tapping the first gene and then start puts a story quest under way for the next start.
		HostTests.Run("send GameScene QuestsBtnClick", "wait 0.5", "tap questStoryDialog/questGridView/gene1", "tap questStoryDialog/startBtn", "wait 0.5");
		// The next start schedules the notification for the story quest under way.
		HostTests.Start();
		string on = HostTests.Run("wait 3", OpenSettings, "wait 1", "show settingsDialog/notificationLbl");
		// Only the part up to "in " is matched, so the remaining time does not affect the test.
		Assert.Contains("[notification] 4 in ", on);
		Assert.Contains("notificationLbl \"On\"", on);

		// The label flips to Off right after the toggle tap, with no wait.
		Assert.Contains("notificationLbl \"Off\"", HostTests.Run("tap settingsDialog/notificationToggle", "show settingsDialog/notificationLbl"));
		HostTests.Start();
		Assert.DoesNotContain("[notification]", HostTests.Run("wait 3"));
	}

	[Fact]
	public void TheTogglesMuteAndUnmuteTheMusicAndTheEffects()
	{
		// The start output is kept for the missing-sound check further down.
		string start = HostTests.Play(GameStartTests.SignUp);
		GameScene gameScene = GameScene.instance;
		// A new player's music and sound are off: the music plays muted.
		Assert.True(gameScene.musicSource.isPlaying);
		Assert.True(gameScene.musicSource.mute);

		// The sound label is shown once before the toggles to catch Off, and both labels are read
		// again after one tap each to catch On.
		string on = HostTests.Run(OpenSettings, "wait 1", "show settingsDialog/soundLabel", "tap settingsDialog/musicToggle", "tap settingsDialog/soundToggle", "show settingsDialog/musicLabel", "show settingsDialog/soundLabel");
		Assert.Contains("soundLabel \"Off\"", on);
		Assert.Contains("musicLabel \"On\"", on);
		Assert.Contains("soundLabel \"On\"", on);
		Assert.False(gameScene.musicSource.mute);
		Assert.False(gameScene.clickSoundSource.mute);

		// The first sound the game asks for (coins collected from the room list) is in the sound table; the dogs have earned 20 coins each.
		foreach (BirdData dog in DataManager.GetInstanse().userData.cages[0].birdDataList)
		{
			dog.collectedAmount = 20;
		}
		// InitCageCells is sent to build the room list before Cage 0's collect button is tapped.
		string sound = HostTests.Run("tap settingsDialog/closeBtn", "wait 3", "send GameScene InitCageCells", "wait 1", "tap cagesDialogScript/uiGrid/Cage 0/collectBtn", "wait 1");
		// The output of every step taken so far is searched for "was not present", the text that
		// marks a sound missing from the table.
		Assert.DoesNotContain("was not present", start + on + sound);
		Assert.True(gameScene.clickSoundSource.isPlaying);
		// The collect logs one event under the same name to each of the three analytics targets.
		Assert.Contains("[analytics] firebase LogEvent room_coin_collect ", sound);
		Assert.Contains("[analytics] devtodev CustomEvent room_coin_collect ", sound);
		Assert.Contains("[analytics] unity CustomEvent room_coin_collect ", sound);

		// A second tap on each toggle mutes both sources again.
		HostTests.Run(OpenSettings, "wait 1", "tap settingsDialog/musicToggle", "tap settingsDialog/soundToggle");
		Assert.True(gameScene.musicSource.mute);
		Assert.True(gameScene.clickSoundSource.mute);
	}
}
