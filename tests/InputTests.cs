using System;
using UnityEngine;
using Xunit;

// The player's input through the host: taps on buttons, the back key, a dog's card, gestures.
public class InputTests : ServerTest
{
	[Fact]
	public void TheMenuOpensTheShopAndTheBackKeyClosesItThenAsksToQuit()
	{
		HostTests.Play(GameStartTests.SignUp);
		string run = HostTests.Run("send GameScene/menuDialogScript Show false", "wait 1", "tap GameScene/menuDialogScript/shopBtn", "wait 1");
		Assert.DoesNotContain("Exception", run);
		Assert.True(GameScene.instance.ShopDialogScript.IsOpen);

		HostTests.Run("back", "wait 1");
		Assert.False(GameScene.instance.ShopDialogScript.IsOpen);

		// With nothing open the back key asks to quit: Cancel keeps the game, OK quits.
		Assert.Contains("description \"Are you sure you want to quit?\"", HostTests.Run("back", "wait 1", "show alertDialogScript"));
		HostTests.Run("tap alertDialogScript/cancelButton", "wait 1");
		Assert.False(GameScene.instance.alertDialogScript.IsOpen);
		HostTests.Run("back", "wait 1");
		Assert.False(Host.Execute("tap alertDialogScript/okButton"));
	}

	[Fact]
	public void ATapOnADogOpensItsCardWhoseRenameButtonWorks()
	{
		HostTests.Play(GameStartTests.SignUp);
		DogAI dog = DataManager.GetInstanse().birdObjects[0].GetComponent<DogAI>();
		HostTests.Run("tap " + dog.name, "wait 1");
		Assert.True(GameScene.instance.dogInfoNewDialog.IsOpen);
		Assert.Same(dog, GameScene.instance.dogInfoNewDialog.birdController);

		HostTests.Run("tap dogInfoNewDialog/renameBtn", "wait 1");
		Assert.True(GameScene.instance.renameBirdScript.IsOpen);
	}

	[Fact]
	public void APinchMovesTheCameraAndADragOnADogPetsIt()
	{
		manager.GameModeManager.instance.EndCloseUpView();
		HostTests.Play(GameStartTests.SignUp);
		HostTests.Run("tap tutorialBubbleScript/moreButton", "wait 1");
		Vector3 view = Camera.main.transform.position;
		HostTests.Run("pinch 2");
		Assert.NotEqual(view, Camera.main.transform.position);

		// A pinch far enough opens the close-up of the dog in view; there a pinch moves the camera
		// and a pinch in leaves it.
		HostTests.Run("pinch 3", "wait 1");
		Assert.True(manager.GameModeManager.instance.IsCloseUpView());
		view = Camera.main.transform.position;
		HostTests.Run("pinch 3");
		Assert.NotEqual(view, Camera.main.transform.position);
		HostTests.Run("pinch 0.2", "wait 1");
		Assert.False(manager.GameModeManager.instance.IsCloseUpView());

		DogAI dog = DataManager.GetInstanse().birdObjects[0].GetComponent<DogAI>();
		dog.dogData.happy = 0;
		HostTests.Run("drag " + dog.name + " 600 360 760 360 1", "wait 1");
		Assert.True(dog.dogData.happy > 0);
	}
}
