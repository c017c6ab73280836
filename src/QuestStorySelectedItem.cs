using data;
using manager;
using UnityEngine;

/// <summary>
/// A slot of a quest's (or the breeding's) chosen dogs: empty, showing what the quest asks for,
/// or holding a dog with marks for how well it fits the gene, level and rarity asked for.
/// </summary>
public class QuestStorySelectedItem : MonoBehaviour
{
	private static readonly Color GREEN = new Color(0f, 1f, 0f, 1f);
	private static readonly Color RED = new Color(1f, 0f, 0f, 1f);

	public UILabel nameLabel;
	public UILabel levelLabel;
	public UISprite geneSprite;
	public UIButton removeBtn;
	public UISprite requirementDogSprite;
	public UISprite requirementLevelSprite;
	public UISprite requirementStarSprite;

	public BirdData dogData { get; set; }
	public QuestStoryItem questStoryItem { get; set; }
	public int indexRequirment { get; set; }
	public bool isSelected { get; set; }

	public void InitDefaultView(QuestData questData, int indexRequirement)
	{
		indexRequirment = indexRequirement;
		QuestData.QuestInputReqData reqData = questData.questInputRequirments[indexRequirement];
		Clear();
		geneSprite.spriteName = "gene_" + reqData.geneId;
		levelLabel.text = reqData.level.ToString();
	}

	public void InitFullView(BirdData dogData, bool showRequirements)
	{
		this.dogData = dogData;
		isSelected = true;
		nameLabel.text = dogData.name;
		levelLabel.text = dogData.level;
		geneSprite.spriteName = "gene_" + dogData.geneId;
		removeBtn.gameObject.SetActive(true);
		requirementDogSprite.gameObject.SetActive(showRequirements);
		requirementLevelSprite.gameObject.SetActive(showRequirements);
		requirementStarSprite.gameObject.SetActive(showRequirements);
	}

	public void InitBreedEmptyView()
	{
		Clear();
		geneSprite.spriteName = string.Empty;
		levelLabel.text = string.Empty;
	}

	public void ClearStoryQuestItem()
	{
		Clear();
	}

	private void Clear()
	{
		dogData = null;
		questStoryItem = null;
		isSelected = false;
		nameLabel.text = string.Empty;
		removeBtn.gameObject.SetActive(false);
		requirementDogSprite.gameObject.SetActive(false);
		requirementLevelSprite.gameObject.SetActive(false);
		requirementStarSprite.gameObject.SetActive(false);
	}

	/// <summary>
	/// The slot's remove button (wired in the scene): the dog leaves the story or daily quest's slot,
	/// which shows what the quest asks for again.
	/// </summary>
	public void RemoveBtnClick()
	{
		QuestStoryDialog dialog = GameScene.instance.questStoryDialog;
		QuestData questData;
		if (dialog.selectedQuestItemsList.Contains(this))
		{
			questData = QuestsManager.GetInstance().GetStoryQuestData();
			QuestsManager.GetInstance().ClearCurrentSlot(dogData, indexRequirment);
		}
		else if (dialog.selectedDailyQuestItemsList.Contains(this))
		{
			questData = QuestsManager.GetInstance().GetDailyQuestData();
			QuestsManager.GetInstance().ClearCurrentDailyQuestSlot(dogData, indexRequirment);
		}
		else
		{
			return;
		}
		dialog.DeselectDogItemByData(dogData);
		InitDefaultView(questData, indexRequirment);
	}

	public void ShowRequirementDogGreen()
	{
		requirementDogSprite.color = GREEN;
	}

	public void ShowRequirementDogRed()
	{
		requirementDogSprite.color = RED;
	}

	public void ShowRequirementLevelGreen()
	{
		requirementLevelSprite.color = GREEN;
	}

	public void ShowRequirementLevelRed()
	{
		requirementLevelSprite.color = RED;
	}

	public void ShowRequirementStarGreen()
	{
		requirementStarSprite.color = GREEN;
	}

	public void ShowRequirementStarRed()
	{
		requirementStarSprite.color = RED;
	}
}
