/*
 * Shows the "dog collected" dialog. Init fills the title and gene-name labels from a BirdData and
 * sets a gene sprite from its id. It then computes collection progress as ShopDataManager's
 * unlocked-and-owned count over the full shop list. Last, it activates only the star container
 * that matches the dog's rarity. Start sets the localized static labels, and InitDialogMode
 * registers the queue-last and force-show modes.
 */
using UnityEngine;
using manager;
public class DogCollectedDialog : Dialog
{
    /// <summary>
    /// Rarity ids compared against BirdData.rarityID. Any id outside 1..5 leaves every star
    /// container hidden.
    /// </summary>
    private static readonly int RARITY_ONE = 1;
    private static readonly int RARITY_TWO = 2;
    private static readonly int RARITY_THREE = 3;
    private static readonly int RARITY_FOUR = 4;
    private static readonly int RARITY_FIVE = 5;

    public UILabel dogsCollectedLabel;
    public UILabel newLabel;
    public UILabel progressLabel;
    public UILabel geneLabel;
    public UILabel dogNameLabel;
    public UISprite geneImage;
    public UISlider progress;
    public GameObject mainContainer;

    public GameObject oneRarityContainer;
    public GameObject twoRarityContainer;
    public GameObject threeRarityContainer;
    public GameObject fourRarityContainer;
    public GameObject fiveRarityContainer;

    void Start()
    {
        dogsCollectedLabel.text = StringsConstants.dogs_collected;
        newLabel.text = StringsConstants.new_text.ToUpper() + "!";
    }

    public override void InitDialogMode()
    {
        dialogModes.Add(Dialog.MODE_TYPE_QUEUE_LAST);
        dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void Init(data.BirdData birdData)
    {
        geneLabel.text = birdData.title.ToUpper();
        dogNameLabel.text = birdData.geneName;
        SetProgress();
        SetGeneImage(birdData);

        // ShowStartByRarity hides all five containers before showing one, so calling Init again
        // for another dog does not leave the previous dog's stars visible.
        ShowStartByRarity(birdData);
    }

    public void ShowStartByRarity(data.BirdData birdData)
    {
        HideStarsContainers();
        if (birdData.rarityID == RARITY_ONE)
        {
            ShowOneStarContainer();
        }
        else if (birdData.rarityID == RARITY_TWO)
        {
            ShowTwoStarContainer();
        }
        else if (birdData.rarityID == RARITY_THREE)
        {
            ShowThreeStarContainer();
        }
        else if (birdData.rarityID == RARITY_FOUR)
        {
            ShowFourStarContainer();
        }
        else if (birdData.rarityID == RARITY_FIVE)
        {
            ShowFiveStarContainer();
        }
    }

    public void ShowOneStarContainer()
    {
        oneRarityContainer.SetActive(true);
    }

    public void ShowTwoStarContainer()
    {
        twoRarityContainer.SetActive(true);
    }

    public void ShowThreeStarContainer()
    {
        threeRarityContainer.SetActive(true);
    }

    public void ShowFourStarContainer()
    {
        fourRarityContainer.SetActive(true);
    }

    public void ShowFiveStarContainer()
    {
        fiveRarityContainer.SetActive(true);
    }

    public void HideStarsContainers()
    {
        oneRarityContainer.SetActive(false);
        twoRarityContainer.SetActive(false);
        threeRarityContainer.SetActive(false);
        fourRarityContainer.SetActive(false);
        fiveRarityContainer.SetActive(false);
    }

    public void SetProgress()
    {
        // For example, 3 owned out of 12 shop dogs gives the label "3/12" and a slider value of
        // 0.25.
        int compleateCount = ShopDataManager.GetInstance().GetUnlockedAndOwnedPetsCount();
        int allPetsCount = ShopDataManager.GetInstance().allShopBirds.Count;

        progressLabel.text = compleateCount + "/" + allPetsCount;
        // Both operands are cast to float so that values below the total don't collapse to 0
        // through integer division. With an empty shop list the division gives NaN rather than
        // throwing.
        progress.value = ((float)compleateCount)/(float)allPetsCount;
    }

    public void SetGeneImage(data.BirdData birdData)
    {
        // The sprite name is built from the gene id, so gene id 7 selects the sprite named
        // "gene_7".
        geneImage.spriteName = "gene_" + birdData.geneId;
    }

    // Update is called once per frame
    void Update()
    {
        // Unity calls this derived Update, so the explicit base call is what keeps the Dialog's
        // per-frame logic running.
        base.Update();
    }
}
