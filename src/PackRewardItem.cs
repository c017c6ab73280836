using data;
using UnityEngine;

/// <summary>
/// One reward of a pack: a plain reward, or a new dog shown by its card.
/// </summary>
public class PackRewardItem : MonoBehaviour
{
	public GameObject simpleRewardContainer;

	public GameObject newDogCardContainer;

	public UILabel cardName;

	public void Init(CardData card)
	{
		cardName.text = card.cardName;
	}

	public void HideSimpleRewardContainer()
	{
		simpleRewardContainer.SetActive(false);
	}

	public void ShowNewDogCardContainer()
	{
		newDogCardContainer.SetActive(true);
	}
}
