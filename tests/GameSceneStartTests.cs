using UnityEngine;
using Xunit;

// The game scene's start: the tips screen, the camera, the music and the bottom menu's level locks.
public class GameSceneStartTests : ServerTest
{
	[Fact]
	public void TheTipsScreenCoversTheRoomWhileItIsPlacedAndTheGameStartsOnItsPresetWithMusic()
	{
		HostTests.Play(GameStartTests.SignUp);
		// The returning player's start runs frame by frame, so the frame that places the room can be seen.
		GameScene earlier = GameScene.instance;
		HostTests.Start();
		for (int frame = 0; frame < 150 && (GameScene.instance == earlier || !GameScene.instance.loadingBlackDialog.isOpen); frame++)
		{
			HostTests.Run("frame");
		}
		GameScene gameScene = GameScene.instance;
		Assert.Matches("loadingBlackDialog\\s+loadingLabel \"[^\"]+\"", HostTests.Run("show GameScene/loadingBlackDialog"));
		Assert.Contains("not found: GameScene/loadingBlackDialog", HostTests.Run("frame", "show GameScene/loadingBlackDialog"));
		Assert.False(gameScene.loadingBlackDialog.isOpen);
		Assert.Equal(gameScene.cameraP[0], gameScene.transform.position);
		Assert.True(gameScene.musicSource.isPlaying);
		// At level 1 the bottom menu has neither the rooms nor the neighbours.
		Assert.False(gameScene.menuDialogScript.cagesBtn.gameObject.activeSelf);
		Assert.False(gameScene.menuDialogScript.friendsBtn.gameObject.activeSelf);

		// The HUD's rotate buttons step the camera through the presets, round the room both ways.
		HostTests.Run("send GameScene RotateRightBtnPressed");
		Assert.Equal(gameScene.cameraP[1], gameScene.transform.position);
		HostTests.Run("send GameScene RotateLeftBtnPressed", "send GameScene RotateLeftBtnPressed");
		Assert.Equal(gameScene.cameraP[3], gameScene.transform.position);
		Assert.Equal(Quaternion.Euler(gameScene.cameraR[3]), gameScene.transform.rotation);
	}

	[Fact]
	public void ADialogQueuedBehindTheRoomsListOpensWhenTheListCloses()
	{
		HostTests.Play(GameStartTests.SignUp);
		// Without a name the neighbours button queues the rename dialog behind the open rooms list.
		// The tutorial's first bubble, which holds the back key while it shows, is tapped away first.
		HostTests.Run("tap tutorialBubbleScript/moreButton", "wait 1", "send GameScene/menuDialogScript CagesBtnClick", "send GameScene/menuDialogScript FriendsBtnClick", "wait 1");
		Assert.True(GameScene.instance.cagesDialogScript.IsOpen);
		Assert.False(GameScene.instance.renameUserScript.IsOpen);

		string renamed = HostTests.Run("back", "wait 1", "show Dialog Container/Rename");
		Assert.False(GameScene.instance.cagesDialogScript.IsOpen);
		Assert.Contains("title \"CHANGE USER NAME\"", renamed);
	}
}
