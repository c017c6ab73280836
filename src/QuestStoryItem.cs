using data;
using UnityEngine;

/// <summary>
/// One of the player's dogs in the quest dialog's list, to pick for a quest or a breeding.
/// </summary>
public class QuestStoryItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UISprite geneSprite;
	public UISprite dogPoint;
	public UIButton locationButton;

	public BirdData dogData { get; set; }

	public void Init(BirdData dogData)
	{
		this.dogData = dogData;
		nameLabel.text = dogData.name;
		levelLabel.text = dogData.level;
		geneSprite.spriteName = "gene_" + dogData.geneId;
	}
}
