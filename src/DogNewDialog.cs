/*
 * Announces a newly collected dog card. Init looks the card id up in ShopDataManager and colors
 * three background sprites and the title background by rarity 1 to 5. It also sets the name text
 * and color and the rarity label, and starts an async image load whose callback writes the dog
 * texture. The unlock button is rebound on every Init to close this dialog and open the shop
 * positioned on that dog. The dialog is registered as queue-last.
 */
using UnityEngine;
using loader;
using manager;
using util;

public class DogNewDialog : Dialog
{
    public UILabel titleTop;
    public UILabel titleBottom;
    public UILabel rarity;
    public UILabel dogName;
    public UILabel unlockBtnText;

    public UISprite dynamicBg1;
    public UISprite dynamicBg2;
    public UISprite dynamicBg3;
    public UISprite titleBg;

    public UIButton unlockBtn;
    public UITexture DogTexture;

    /// <summary>
    /// Per-rarity tints applied to the three dynamic backgrounds and the title background.
    /// </summary>
    public Color commonColor;
    public Color uncommonColor;
    public Color epicColor;
    public Color legendaryColor;
    public Color rareColor;

    /// <summary>
    /// Per-rarity colors for the dog name label text.
    /// </summary>
    public Color TitleCommonColor;
    public Color TitleUncommonColor;
    public Color TitleEpicColor;
    public Color TitleLegendaryColor;
    public Color TitleRareColor;

    // Use this for initialization
    void Start()
    {
        
    }

    public override void InitDialogMode()
    {
        dialogModes.Add(Dialog.MODE_TYPE_QUEUE_LAST);
    }

    public void SetCardDynamicBgColorByRarityId(data.ShopBirdData shopBirdData)
    {
        // The else-if and plain if branches are exclusive, so at most one applies. Any other
        // rarity id keeps the previous colors, name and rarity text.
        if (shopBirdData.RarityId == 1)
        {
            dynamicBg1.color = commonColor;
            dynamicBg2.color = commonColor;
            dynamicBg3.color = commonColor;
            titleBg.color = commonColor;
            dogName.color = TitleCommonColor;
            rarity.text = StringsConstants.rarity_common;
            dogName.text = shopBirdData.Title;
        }
        else if (shopBirdData.RarityId == 2)
        {
            dynamicBg1.color = uncommonColor;
            dynamicBg2.color = uncommonColor;
            dynamicBg3.color = uncommonColor;
            titleBg.color = uncommonColor;
            dogName.color = TitleUncommonColor;
            dogName.text = shopBirdData.Title;
            rarity.text = StringsConstants.rarity_uncommon;
        }
        if (shopBirdData.RarityId == 3)
        {
            dynamicBg1.color = rareColor;
            dynamicBg2.color = rareColor;
            dynamicBg3.color = rareColor;
            titleBg.color = rareColor;
            dogName.color = TitleRareColor;
            dogName.text = shopBirdData.Title;
            rarity.text = StringsConstants.rarity_rare;
        }
        if (shopBirdData.RarityId == 4)
        {
            dynamicBg1.color = epicColor;
            dynamicBg2.color = epicColor;
            dynamicBg3.color = epicColor;
            titleBg.color = epicColor;
            dogName.color = TitleEpicColor;
            dogName.text = shopBirdData.Title;
            rarity.text = StringsConstants.rarity_epic;

        }
        if (shopBirdData.RarityId == 5)
        {
            dynamicBg1.color = legendaryColor;
            dynamicBg2.color = legendaryColor;
            dynamicBg3.color = legendaryColor;
            titleBg.color = legendaryColor;
            dogName.color = TitleLegendaryColor;
            dogName.text = shopBirdData.Title;
            rarity.text = StringsConstants.rarity_legendary;
        }
    }

    
    public void ImgDownloadComplete(string path)
    {
        // Unity's overloaded equality makes a destroyed dialog compare equal to null, so a load
        // finishing after destruction is ignored.
        if (this == null)
        {
            return;
        }

        // Falls back to a UITexture on the dialog's own object when none is assigned.
        if (DogTexture == null)
        {
            DogTexture = base.GetComponent<UITexture>();
            if (DogTexture == null)
            {
                return;
            }
        }

        // The texture is read from DataLoader's texture table under the path the loader reports.
        DogTexture.mainTexture = DataLoader.getInstance().textures[path] as Texture;
    }

    public override void Show()
    {
        base.Show();
    }


    public void Init(int cardId)
    {
        titleTop.text = StringsConstants.new_dog;
        titleBottom.text = StringsConstants.collected;
        unlockBtnText.text = StringsConstants.collection;
        
        data.ShopBirdData shopBirdData = manager.ShopDataManager.GetInstance().GetDogByCardId(cardId);
        SetCardDynamicBgColorByRarityId(shopBirdData);
        
        // The URL and cache path are both built by Util for type "dog", with the URL keyed by card
        // id.
        AssetManager.GetInstance().LoadImage(Util.getLoadUrlByType("dog", cardId.ToString()), Util.getLoadPathByType("dog"),
            ImgDownloadComplete);


        // Handlers are cleared first so repeated Init calls do not stack actions for earlier
        // cards. Each lambda captures its own shopBirdData.
        unlockBtn.GetComponent<UIButton>().onClick.Clear();
        EventDelegate.Add(unlockBtn.GetComponent<UIButton>().onClick, () =>
        {
            // Order: hide, open the shop, switch to the dog view, set the goal item id, disable
            // static widgets, and only then scroll to the dog.
            Hide();
            manager.DialogManager.GetInstance().ShowShopDialog();
            gameScene.ShopDialogScript.ShowShopBirdView();
            gameScene.ShopDialogScript.currentGoalItemId = shopBirdData.birdId;
            gameScene.ShopDialogScript.DisableStaticWidgets();
            gameScene.ShopDialogScript.GoToFlingerDogItem();
            return;
       });
    }

    void Update()
    {
    }
}
