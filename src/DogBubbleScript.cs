using UnityEngine;

/// <summary>
/// The bubble over a dog's head: sad, hungry, or a coin to collect what the dog has earned.
/// </summary>
public class DogBubbleScript : MonoBehaviour
{
	public UISprite bubbleSprite;
	public UIButton coinButton;
	public BaseParticleSystem particles3D;

	public bool isShown { get; set; }

	public void ShowSadBubble(Vector3 headPosition, DogAI dog)
	{
		Show("bubble_sad", headPosition);
	}

	public void ShowHungerBubble(Vector3 headPosition)
	{
		Show("bubble_hunger", headPosition);
	}

	public void ShowCoinBubble(Vector3 headPosition, DogAI dog)
	{
		Show("bubble_coin", headPosition);
		InitCoinButton(dog);
	}

	/// <summary>
	/// A tap on the coin collects the dog's wallet.
	/// </summary>
	public void InitCoinButton(DogAI dog)
	{
		coinButton.onClick.Clear();
		EventDelegate.Add(coinButton.onClick, () =>
		{
			dog.GetComponent<CurrencyCollector>().ClaimAndStart();
			HideBubble();
		});
	}

	public void HideBubble()
	{
		isShown = false;
		gameObject.SetActive(false);
	}

	public void Remove3DParticles()
	{
		particles3D.gameObject.SetActive(false);
	}

	private void Show(string spriteName, Vector3 headPosition)
	{
		bubbleSprite.spriteName = spriteName;
		transform.position = InputController.GetInstance().uiCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(headPosition));
		isShown = true;
		gameObject.SetActive(true);
	}
}
