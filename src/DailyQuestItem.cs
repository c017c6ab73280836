using data;
using UnityEngine;

/// <summary>
/// The daily tab's click on a dog of the quest dialog's list: the dog goes to the first empty slot
/// of the daily quest.
/// </summary>
public class DailyQuestItem : MonoBehaviour
{
	void OnClick()
	{
		QuestStoryDialog dialog = GameScene.instance.questStoryDialog;
		QuestStoryItem dogItem = GetComponent<QuestStoryItem>();
		if (dialog.GetDailySelectedItemByDogData(dogItem.dogData) != null)
		{
			return;
		}
		int requirmentIndex = dialog.CheckDogForDailyQuest(dogItem.dogData);
		if (requirmentIndex >= 0)
		{
			dialog.AddToDailySelectedDogs(requirmentIndex, dogItem.dogData, dogItem);
			dialog.SetDailySuccessProcent();
		}
	}
}
