/*
 * Shows one reward tile of an offer as either a chest pack image or a dog card. Init writes the
 * count label, for example "x5" for a count of 5. InitView then picks the image URL and folder and
 * shows the matching container. For cards it fills in the title, species, gene sprite, stars and a
 * rarity-based card background. The image itself is requested on the next Update, once per
 * InitView, and the callbacks assign the texture only if the target widget still exists.
 * SetBigScale enlarges the tile and recolors its count background.
 */
using System;
using util;
using loader;
using manager;
using data;
using UnityEngine;

public class OfferItem : MonoBehaviour
{
    public static readonly string countStr = "x{0}";

    public static readonly float bigItemScaleCoef = 1.2f;

    public GameObject dogCardContainer;
    public GameObject packTextureContainer;
    public Color bigItemCountBgColor;

    public UISprite countSprite;
    public UILabel countLbl;

    public UITexture packTexture;

    private bool downloadImageChest = false;

    public UITexture dogTexture;
    public UISprite cardSprite;
    public UISprite geneSprite;
    public UILabel cardTitle;
    public UILabel geneLbl;

    public UIGrid starGrid;
    public GameObject starPrefab;

    private bool downloadImageCard = false;

    private string Url;
    private string Path;

    private RewardData rewardData;

    /// <summary>
    /// bigScale multiplies the current scale, so calling Init twice with true on the same tile
    /// gives 1.2 × 1.2 = 1.44.
    /// </summary>
    public void Init (RewardData rData, bool bigScale)
    {
        rewardData = rData;
        countLbl.text = string.Format (countStr, rewardData.valueObject.count);
        InitView (rewardData.valueObject.id);
        if (bigScale) {
            SetBigScale ();
        }
    }

    public void InitView (int id)
    {

        // Any reward type other than a chest is treated as a dog card, with id used as a card id.
        if (rewardData.type.Equals (RewardManager.TYPE_CHEST)) {
            Url = UtilConstants.SHOP_CHEST_URL + id + ".png";
            Path = UtilConstants.SHOP_CHEST_PATH;
            downloadImageChest = true;
            dogCardContainer.SetActive (false);
            packTextureContainer.SetActive (true);

        } else {
            Url = Util.getLoadUrlByType ("dog_big", id.ToString ());
            Path = Util.getLoadPathByType ("dog_big");
            downloadImageCard = true;
            dogCardContainer.SetActive (true);
            packTextureContainer.SetActive (false);
            InitDogCard (id);
        }
    }

    public void InitDogCard (int id)
    {
        // Resolves the card first, then the shop dog linked to that card's id; the title, species,
        // stars and background all come from that dog.
        CardData cardData = ShopDataManager.GetInstance ().GetCardById (id);
        ShopBirdData shopDogData = ShopDataManager.GetInstance ().GetDogByCardId(cardData.id);
        // CreateStarView does not clear on its own, so the stars are cleared here first.
        ClearStarView ();
        cardTitle.text = shopDogData.Title;
        geneLbl.text = shopDogData.specieName;
        SetFullGeneImage (shopDogData);
        CreateStarView (shopDogData.RarityId);
        SetCardDynamicBgColorByRarityId (shopDogData);
    }

    public void SetFullGeneImage (ShopBirdData shopDogData)
    {
        geneSprite.spriteName = "gene_" + shopDogData.geneId;
    }

    public void ClearStarView ()
    {
        // Always removes child 0 until none remain, so it ends only if each destroy detaches the
        // child at once.
        while (starGrid.transform.childCount > 0) {
            Transform _transform = starGrid.transform.GetChild (0);
            NGUITools.Destroy (_transform.gameObject);
        }
    }

    public void CreateStarView (int count)
    {
        for (int i = 0; i < count; i++) {
            NGUITools.AddChild (starGrid.gameObject, starPrefab);
        }
        starGrid.Reposition ();
    }

    public static readonly string CARD_COMMON = "card_common";
    public static readonly string CARD_UNCOMMON = "card_uncommon";
    public static readonly string CARD_RARE = "card_rare";
    public static readonly string CARD_EPIC = "card_epic";
    public static readonly string CARD_LEGENDARY = "card_legendary";

    public void SetCardDynamicBgColorByRarityId (ShopBirdData shopDogData)
    {
        // Rarity ids 1 to 5 map to the five card backgrounds; any other value leaves the prefab's
        // sprite unchanged.
        if (shopDogData.RarityId == 1) {
            cardSprite.spriteName = CARD_COMMON;
        } else if (shopDogData.RarityId == 2) {
            cardSprite.spriteName = CARD_UNCOMMON;
        } else if (shopDogData.RarityId == 3) {
            cardSprite.spriteName = CARD_RARE;
        } else if (shopDogData.RarityId == 4) {
            cardSprite.spriteName = CARD_EPIC;
        } else if (shopDogData.RarityId == 5) {
            cardSprite.spriteName = CARD_LEGENDARY;
        }
    }

    public float GetWidth ()
    {
        // Returns the card sprite's width even when the tile shows a chest.
        return cardSprite.width;
    }

    void Update ()
    {
        // Both flags are set only by InitView, and a chest request takes priority if both are
        // somehow raised in the same frame.
        if (downloadImageChest) {
            AssetManager.GetInstance ().LoadImage (Url, Path, ImgDownloadCompleteChest);
            downloadImageChest = false;
        } else if (downloadImageCard) {
            AssetManager.GetInstance ().LoadImage (Url, Path, ImgDownloadCompleteCard);
            downloadImageCard = false;
        }
    }

    public void ImgDownloadCompleteChest (string path)
    {
        if (packTexture == null) {
            return;
        }
        packTexture.mainTexture = DataLoader.getInstance ().textures [path];
    }

    public void ImgDownloadCompleteCard (string path)
    {
        if (dogTexture == null) {
            return;
        }
        dogTexture.mainTexture = DataLoader.getInstance ().textures [path];
    }

    public void SetBigScale ()
    {
        transform.localScale *= bigItemScaleCoef;
        countSprite.color = bigItemCountBgColor;
    }
}
