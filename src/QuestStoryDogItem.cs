using data;
using UnityEngine;

/// <summary>
/// The story tab's click on a dog of the quest dialog's list: the dog goes to the first empty slot
/// of the story quest.
/// </summary>
public class QuestStoryDogItem : MonoBehaviour
{
	void OnClick()
	{
		QuestStoryDialog dialog = GameScene.instance.questStoryDialog;
		QuestStoryItem dogItem = GetComponent<QuestStoryItem>();
		if (dialog.GetStorySelectedItemByDogData(dogItem.dogData) != null)
		{
			return;
		}
		int requirmentIndex = dialog.CheckDogForQuest(dogItem.dogData);
		if (requirmentIndex >= 0)
		{
			dialog.AddToSelectedDogs(requirmentIndex, dogItem.dogData, dogItem);
			dialog.SetSuccessProcent();
		}
	}
}
