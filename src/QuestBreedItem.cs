using data;
using manager;
using UnityEngine;

/// <summary>
/// The breed tab's click on a dog of the quest dialog's list: the dog becomes one of the pair to
/// breed.
/// </summary>
public class QuestBreedItem : MonoBehaviour
{
	void OnClick()
	{
		QuestStoryDialog dialog = GameScene.instance.questStoryDialog;
		QuestStoryItem dogItem = GetComponent<QuestStoryItem>();
		QuestsBreedManager breedManager = QuestsBreedManager.GetInstance();
		if (breedManager.breedSelectedDogs.Count >= 2 || breedManager.breedSelectedDogs.Contains(dogItem.dogData))
		{
			return;
		}
		breedManager.breedSelectedDogs.Add(dogItem.dogData);
		dialog.SelectDogForBreed(dogItem.dogData, dogItem);
	}
}
