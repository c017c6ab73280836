using DataEntities;
using TMPro;
using UnityEngine;

/// <summary>
/// One card on the prize carousel's ring: the gene's name on the gene's colours.
/// </summary>
public class CarouselCard : MonoBehaviour
{
	public SpriteRenderer bg;
	public SpriteRenderer innerBg;
	public TextMeshPro geneName;
	public GeneralData generalData;
	public CarouselCardData carouselCardData;
	/// <summary>
	/// Set on the clone of the prize card that the carousel stops on.
	/// </summary>
	public bool isTheOne;

	public void Init(CarouselCardData cardData)
	{
		carouselCardData = cardData;
		generalData.setCarouselCardColor(generalData.getCardStateByGene(cardData.geneId), bg, innerBg, geneName);
		string text = manager.LocalizationManager.instance.GetGeneNameById(cardData.geneId);
		if (string.IsNullOrEmpty(text))
		{
			DataManager.GetInstanse().userData.configData.geneIdNames.TryGetValue(cardData.geneId, out text);
		}
		geneName.text = text;
	}

	/// <summary>
	/// Cards nearer the carousel's camera draw over farther ones; within a card the inner
	/// background covers the background and the name covers both.
	/// </summary>
	public void SortCarouselCards()
	{
		Vector3 cameraPosition = transform.parent.GetComponent<CreateCarousel>().carouselCamera.transform.position;
		int order = -3 * (int)(Vector3.Distance(transform.position, cameraPosition) * 100);
		bg.sortingOrder = order;
		innerBg.sortingOrder = order + 1;
		geneName.sortingOrder = order + 2;
	}
}
