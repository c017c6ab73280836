/*
 * Fills a collection card for one bird: a background chosen by rarity, a gene icon, centred rarity
 * stars, a level label for owned birds and a locked tint for birds that are not unlocked. Init and
 * InitMiniShopView wire the card's button to different click handlers and queue an image download.
 * Update issues that download on the next frame, and ImgDownloadComplete applies the result only
 * if its file matches the current request, so a reused card ignores stale results. Clicks open a
 * dialog with the owned bird's data when it exists, otherwise with the shop data.
 */
using UnityEngine;
using System.Collections.Generic;
using data;
using manager;
using loader;

public class CollectionItem : MonoBehaviour {

    public UISprite dogBg;
    public UIButton itemBtn;
    public UITexture dogTexture;
    public UISprite geneSprite;
    public Transform starsContainer;
    public Transform cardCountContainer;
    public UILabel cardCountLbl;
    public Transform lockedViewContainer;
    public UILabel lockedLbl;
    public Color lockedColor;
    public int starWidth;

    public static readonly string[] cardBgByRarity = new string[] { "card_common_mini", "card_uncommon_mini",
        "card_rare_mini", "card_epic_mini", "card_legendary_mini" };

        

    public OfferData offerData;
    
    private bool downloadImage;
    private string downloadImageUrl;
    private string downloadImagePath;

    ShopBirdData shopBirdData;

    public void Awake() {
        
    }

    public void Init(FlingerItemData flingerItemData) {
        // The cast throws if the item is not a ShopBirdData.
        shopBirdData = (ShopBirdData)flingerItemData;
        lockedLbl.text = StringsConstants.locked;
        // Clearing before adding keeps a reused card from stacking handlers left by earlier Init
        // calls.
        itemBtn.onClick.Clear();
        offerData = null;
        EventDelegate.Add(itemBtn.onClick, ItemBtnClicked);
        string cardUrl = util.UtilConstants.SHOP_BIRDS_SMALL_URL + shopBirdData.birdId + ".png";
        string cardIconPath = util.UtilConstants.SHOP_BIRD_SMALL_PATH;
        InitImageLoad(cardUrl, cardIconPath);
        InitGene(shopBirdData.geneId);
        InitBg(shopBirdData.RarityId);
        if (DataManager.GetInstanse().userData.CheckIfPetIsUnlocked(shopBirdData.birdId)) {
            SetNormalView(shopBirdData.RarityId);
        } else {
            SetLockedView(shopBirdData.RarityId);
        }
    }


    /// <summary>
    /// Unlike Init, this always shows the normal view and keeps the offer for the confirm dialog.
    /// </summary>
    public void InitMiniShopView(FlingerItemData flingerItemData,OfferData oData) {
        shopBirdData = (ShopBirdData)flingerItemData;
        lockedLbl.text = StringsConstants.locked;
        offerData=oData;
        itemBtn.onClick.Clear();
        EventDelegate.Add(itemBtn.onClick, ItemMiniShopBtnClicked);
        string cardUrl =util.UtilConstants.SHOP_BIRDS_SMALL_URL + shopBirdData.birdId + ".png";
        string cardIconPath = util.UtilConstants.SHOP_BIRD_SMALL_PATH;
        InitImageLoad(cardUrl, cardIconPath);
        InitGene(shopBirdData.geneId);
        InitBg(shopBirdData.RarityId);
        SetNormalView(shopBirdData.RarityId);
    }





    /// <summary>
    /// Only records the request and blanks the old texture; the download itself starts from Update.
    /// </summary>
    public void InitImageLoad(string url, string path) {
        downloadImage = true;
        downloadImageUrl = url;
        downloadImagePath = path;
        if (dogTexture != null) {
            dogTexture.mainTexture = null;
        }
    }

    public void ImgDownloadComplete(string path) {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // callback that arrives after destruction stops here.
        if (this == null) {
            return;
        }

        string a = null;
        string b = null;
        if (downloadImageUrl != null && path != null) {
            // Compares file names including the leading slash; ".../small/abc.png" and
            // ".../cache/abc.png" both give "/abc.png". A mismatch means the card now shows
            // another bird.
            a = downloadImageUrl.Substring(downloadImageUrl.LastIndexOf("/"));
            b = path.Substring(path.LastIndexOf("/"));
        }

        if (a == null || b == null || !a.Equals(b)) {
            return;
        }

        if (dogTexture == null && this != null) {
            dogTexture = GetComponent<UITexture>();
            if (dogTexture == null) {
                return;
            }
        }

        // The masked shader combines the downloaded image with the avatarMask texture, and the
        // negative x scale mirrors the image horizontally.
        Material material = new Material(Shader.Find("Unlit/Transparent Masked"));

        material.SetTexture("_MainTex", DataLoader.getInstance().textures[path]);
        material.SetTexture("_Mask", Resources.Load("avatarMask") as Texture);
        dogTexture.material = material;
        dogTexture.transform.localScale = new Vector3(-1, 1, 1);
    }

    public void Update() {

        if (downloadImage) {
            // Clearing the flag afterwards makes each InitImageLoad trigger exactly one request.
            AssetManager.GetInstance().LoadImage(downloadImageUrl, downloadImagePath, new AssetManager.DownloadCompleted(ImgDownloadComplete));
            downloadImage = false;
        }
    }

    public void InitDogLevel(string birdId) {
        List<BirdData> allDogs = DataManager.GetInstanse().GetAllDogs();
        for (int i = 0; i < allDogs.Count; i++) {
            if (allDogs[i].birdId == birdId) {
                // Hides the level container when the player has no dog with this id, even though
                // SetNormalView has just activated it.
                cardCountLbl.text = allDogs[i].level;
                return;
            }
        }
        cardCountContainer.gameObject.SetActive(false);
    }

    public void InitGene(int geneId) {
        geneSprite.spriteName = "gene_" + geneId;
    }

    public void InitBg(int rarity) {
        // Rarity is 1-based: 1 selects card_common_mini and 5 selects card_legendary_mini; any
        // other value is out of range.
        dogBg.spriteName = cardBgByRarity[rarity - 1];
    }

    public void SetLockedView(int rarity) {
        cardCountContainer.gameObject.SetActive(false);
        lockedViewContainer.gameObject.SetActive(true);
        dogBg.color = lockedColor;
        dogTexture.color = lockedColor;
        geneSprite.color = lockedColor;
        InitStars(rarity, false);
    }

    public void SetNormalView(int rarity) {
        cardCountContainer.gameObject.SetActive(true);
        // Must run after the container is activated, so InitDogLevel can hide it again for unowned
        // birds.
        InitDogLevel(shopBirdData.birdId);
        lockedViewContainer.gameObject.SetActive(false);
        dogBg.color = Color.white;
        dogTexture.color = Color.white;
        geneSprite.color = Color.white;
        InitStars(rarity, true);
    }

    public void InitStars(int count, bool enabled) {
        // A count below 1 leaves the stars exactly as they were.
        if (count < 1) {
            return;
        }
        // Centres the row on zero: 3 stars with starWidth 40 start at -40 and sit at -40, 0 and
        // 40.
        float startPoint = -(count - 1) / 2f * starWidth;
        for (int i = 0, end = starsContainer.childCount; i < end; i++) {
            Transform t = starsContainer.GetChild(i);
            // Children past count are hidden; if count exceeds the child count, only the existing
            // children are shown.
            if (i < count) {
                t.gameObject.SetActive(true);
                t.localPosition = Vector3.right * startPoint;
                UISprite sprite = t.GetComponent<UISprite>();
                if (enabled) {
                    sprite.color = Color.white;
                } else {
                    sprite.color = lockedColor;
                }
                startPoint += starWidth;
            } else {
                t.gameObject.SetActive(false);
            }
        }
    }

    public void ItemBtnClicked() {
        // Starts from the shop data and swaps in the owned BirdData when an id matches, so the
        // dialog gets level details for owned birds.
        FlingerItemData designFlingerItem = shopBirdData;
        List<BirdData> allDogs = DataManager.GetInstanse().GetAllDogs();
        for (int i = 0; i < allDogs.Count; i++) {
            if (allDogs[i].birdId == shopBirdData.birdId) {
                designFlingerItem = allDogs[i];
                break;
            }
        }
        DialogManager.GetInstance().ShowAboutDogDialog(designFlingerItem, DataManager.GetInstanse().userData.CheckIfPetIsUnlocked(shopBirdData.birdId));
    }

 
    //Method for Mini-Shop
    public void ItemMiniShopBtnClicked() {
       
        FlingerItemData designFlingerItem = shopBirdData;
        List<BirdData> allDogs = DataManager.GetInstanse().GetAllDogs();
        for (int i = 0; i < allDogs.Count; i++) {
            if (allDogs[i].birdId == shopBirdData.birdId) {
                designFlingerItem = allDogs[i];
                break;
            }
        }
        DialogManager.GetInstance().ShowMiniShopConfirmDialog(designFlingerItem, offerData);
    }

}
