using UnityEngine;

/// <summary>
/// The selected dog's panel: the coins it holds and its happiness bar.
/// </summary>
public class BirdDialog : MonoBehaviour
{
	public UILabel coinLabel;
	public UISlider happinessBar;
	public UISlider hungerBar;

	public string userItemId { get; set; }

	/// <summary>
	/// Only the shown dog's coins are written.
	/// </summary>
	public void InitCoinAmount(int coins, string userItemId)
	{
		if (userItemId == this.userItemId)
		{
			coinLabel.text = coins.ToString();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void setHunger(float hunger)
	{
		hungerBar.value = hunger;
	}

	public void setHappyness(float happiness)
	{
		happinessBar.value = happiness;
	}
}
