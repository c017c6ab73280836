using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game scene's start: the tips screen, the camera, the music and the bottom menu's level locks.
public class GameSceneStartTests : IDisposable
{
	public GameSceneStartTests()
	{
		int port = GameStartTests.FreePort();
		Environment.SetEnvironmentVariable("GAME_SERVER_STATE", Directory.CreateTempSubdirectory("game-server").FullName);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		GameServer.Start(port);
	}

	public void Dispose()
	{
		GameServer.Stop();
	}

	[Fact]
	public void TheTipsScreenCoversTheRoomWhileItIsPlacedAndTheGameStartsOnItsPresetWithMusic()
	{
		HostTests.Play(GameStartTests.SignUp[0], GameStartTests.SignUp[1], GameStartTests.SignUp[2], GameStartTests.SignUp[3]);
		for (int frame = 0; frame < 300 && (GameScene.instance == null || !GameScene.instance.loadingBlackDialog.isOpen); frame++)
		{
			HostTests.Run("frame");
		}
		GameScene gameScene = GameScene.instance;
		Assert.True(gameScene.loadingBlackDialog.gameObject.activeSelf);
		Assert.NotEqual(string.Empty, gameScene.loadingBlackDialog.loadingLabel.text);

		HostTests.Run("frame", "frame");
		Assert.False(gameScene.loadingBlackDialog.isOpen);
		Assert.False(gameScene.loadingBlackDialog.gameObject.activeSelf);
		Assert.Equal(gameScene.cameraP[gameScene.cameraIndex], gameScene.transform.position);
		Assert.True(gameScene.musicSource.isPlaying);
		// At level 1 the bottom menu has neither the rooms nor the neighbours.
		Assert.False(gameScene.menuDialogScript.cagesBtn.gameObject.activeSelf);
		Assert.False(gameScene.menuDialogScript.friendsBtn.gameObject.activeSelf);
	}
}
