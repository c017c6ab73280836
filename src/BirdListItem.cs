using data;
using UnityEngine;

/// <summary>
/// A dog of the room in the pet list: its name, age, growth and the time until its coins are full.
/// </summary>
public class BirdListItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel ageLabel;
	public UILabel levelLabel;
	public UILabel timerLabel;

	public DogAI birdController { get; set; }
	public BirdData birdData { get; set; }

	public void InitBirdListItem(DogAI birdController)
	{
		this.birdController = birdController;
		birdData = birdController.dogData;
		UpdateBirdNameInView();
		ChangeAge(birdData);
		UpdateGrow();
		UpdateTimer();
	}

	public void UpdateBirdNameInView()
	{
		nameLabel.text = birdData.name;
	}

	public void ChangeAge(BirdData birdData)
	{
		this.birdData = birdData;
		ageLabel.text = birdData.age;
	}

	public void UpdateGrow()
	{
		levelLabel.text = birdData.level;
	}

	/// <summary>
	/// Seconds until the dog's wallet is full at its earning rate.
	/// </summary>
	public void UpdateTimer()
	{
		CurrencyCollector collector = birdController.GetComponent<CurrencyCollector>();
		float left = collector.moneyPerTime > 0 ? (collector.maxClaimCoin - collector.walletBudget) / collector.moneyPerTime * collector.workTime : 0;
		timerLabel.text = util.Util.convertTimeInSecondsToString((long)left);
	}
}
