/*
 * Shows a filterable grid of dog entries taken from ShopDataManager lists, narrowed by a category
 * toggle, a star rarity and a word-prefix text search. Every filter change goes through ShowView,
 * which stores the three current filters, updates the toggle images and star display, and rebuilds
 * the grid in CreateAlmanacItems. With no offerData every matching entry is listed in ascending
 * rarity with an unlocked/total counter. With offerData set, only locked entries are listed, in
 * descending rarity, as mini-shop views. Show reapplies the stored filters, and grid placement
 * waits until two LateUpdate frames after Start.
 */
using System;
using System.Collections.Generic;
using data;
using manager;
using UnityEngine;
using util;

public class AlmanacDialog : Dialog {

    /// <summary>
    /// These separators split names into words for search, and they are the only characters
    /// accepted between words in a query; e.g. "golden-re" and "golden re" both match the title
    /// "Golden Retriever".
    /// </summary>
    private static char[] charSeparators = new char[] { ' ', '-', '_', '(', ')' };

    #region Constants
    /// <summary>
    /// Padding in local units between the items panel's top-left corner and the first grid cell,
    /// used by InitDogsGridPosition.
    /// </summary>
    private static readonly float gridLeftOffset = 7f;
    private static readonly float gridTopOffset = 7f;
    #endregion /Constants

    /// <summary>
    /// The int values 0..5 are used directly as indices into styleColors and the toggle-state
    /// array, so members must stay contiguous from zero and match stylesCount.
    /// </summary>
    public enum DogCategory : int
    {
        all = 0,
        sporting,
        herding,
        hound,
        terrier,
        toy
    }

    #region Unity References
    public UIToggle dogAllBtn;
    public UIToggle dogSportingBtn;
    public UIToggle dogHerdingBtn;
    public UIToggle dogHoundBtn;
    public UIToggle dogTerriersBtn;
    public UIToggle dogToyBtn;

    public UISprite dynamicSprite;

    public UISprite dogAllSelectedImg;
    public UISprite dogAllSelectedImgMini;

    public UISprite dogSportingSelectedImg;
    public UISprite dogSportingSelectedImgMini;

    public UISprite dogHerdingSelectedImg;
    public UISprite dogHerdingSelectedImgMini;

    public UISprite dogHoundsSelectedImg;
    public UISprite dogHoundsSelectedImgMini;

    public UISprite dogTerriersSelectedImg;
    public UISprite dogTerriersSelectedImgMini;

    public UISprite dogToySelectedImg;
    public UISprite dogToySelectedImgMini;

    public UISprite dogAllBg;
    public UISprite dogAllBgChecked;

    public UISprite dogSportingBg;
    public UISprite dogSportingBgChecked;

    public UISprite dogHerdingBg;
    public UISprite dogHerdingBgChecked;

    public UISprite dogHoundsBg;
    public UISprite dogHoundsBgChecked;

    public UISprite dogTerriersBg;
    public UISprite dogTerriersBgChecked;

    public UISprite dogToyBg;
    public UISprite dogToyBgChecked;

    public UILabel almanacTitle;
    public UILabel capacity;

    public Transform currentStarsContainer;

    public UIButton selectStarsBtn;
    public UISprite selectStarsBtnBg;
    public GameObject selectStarsGridPanel;
    public UISprite selectStarsGridBg;
    public UIGrid selectStarsGrid;

    public UILabel selectStarsAllLbl;

    public UIInput searchInput;
    public UIButton searchBtn;

    public UIButton closeBtn;

    public UIPanel almanacItemsPanel;
    public UIGrid almanacItemsGrid;
    public UISprite dialogBgSizeHelper;

    #endregion /Unity References

    #region These Constants Can Change

    private Color redColor = new Color32(242, 108, 79, 255);
    private Color pinkColor = new Color32(244, 154, 193, 255);
    private Color purpleColor = new Color32(189, 140, 191, 255);
    private Color coralColor = new Color32(122, 204, 200, 255);
    private Color saladColor = new Color32(196, 223, 155, 255);
    private Color yellowColor = new Color32(255, 245, 104, 255);
    private Color orangeColor = new Color32(253, 198, 137, 255);
    private Color brownColor = new Color32(111, 138, 167, 255);

    #endregion /These Constants Can Change

    /// <summary>
    /// Indexed by (int)DogCategory and filled by InitStyleData, which has to run before
    /// SetToggleColors or SetDogToggleStyle read it.
    /// </summary>
    private Color[] styleColors;

    /// <summary>
    /// Number of DogCategory names, 6 for the current enum.
    /// </summary>
    private int stylesCount;

    private Color dogAllColor = new Color32(16, 180, 173, 255);
    private Color dogToyColor = new Color32(255, 131, 201, 255);
    private Color dogTerrierColor = new Color32(231, 70, 63, 255);
    private Color dogHoundColor = new Color32(92, 143, 200, 255);
    private Color dogHerdingColor = new Color32(149, 180, 0, 255);
    /// <summary>
    /// Used for the sporting category, as set in InitStyleData.
    /// </summary>
    private Color dogMoloserColor = new Color32(165, 47, 255, 255);

    /// <summary>
    /// When non-null, CreateAlmanacItems switches to mini-shop mode: only locked dogs, sorted by
    /// descending rarity, each initialised with this offer.
    /// </summary>
    public OfferData offerData { get; set; }

    /// <summary>
    /// Last applied filters; Show reapplies them so the dialog reopens with the same category, star
    /// count and search text. A star count below 1 means no rarity filter.
    /// </summary>
    private DogCategory curCategory;
    private int curStarsCount;
    private string curSearchValue = string.Empty;

    private GameObject almanacItemPrefab;
    private List<CollectionItem> almanacItems = new List<CollectionItem>();

    private bool isStarted;
    /// <summary>
    /// Together with isStarted and curFrames, makes LateUpdate call InitDogsGridPosition exactly
    /// once, on the frameCount-th LateUpdate after Start (the second with frameCount 2).
    /// </summary>
    private bool setGridPosition = true;
    private int curFrames;
    private int frameCount = 2;

    public override void InitDialogMode()
    {
        dialogModes.Add(MODE_TYPE_FORCE_SHOW);
    }

    /// <summary>
    /// Sizes dialogBgSizeHelper to cover the whole screen in the dialog's local units. The screen
    /// corners are converted to world space through the UI camera, and the world size is divided by
    /// every ancestor's x scale. For example, a world size of 4 by 2 under one ancestor scaled
    /// 0.005 gives 800 by 400. Only the x scale is used, for both axes.
    /// </summary>
    public void InitDialogBgSize()
    {
        Vector3 screenPos1 = InputController.GetInstance().uiCamera.ScreenToWorldPoint(Vector2.zero);
        Vector3 screenPos2 = InputController.GetInstance().uiCamera.ScreenToWorldPoint(
            new Vector2(Screen.width, Screen.height)
        );

        Vector3 size = screenPos2 - screenPos1;

        for (Transform parent = transform.parent; parent != null; parent = parent.parent)
        {
            size /= parent.localScale.x;
        }

        dialogBgSizeHelper.width = (int)size.x;
        dialogBgSizeHelper.height = (int)size.y;
    }

    /// <summary>
    /// Order matters: InitStyleData fills styleColors before SetToggleColors reads it, and the
    /// handlers and prefab are in place before the first ShowView builds the grid.
    /// </summary>
    private void Awake()
    {
        InitStyleData();
        SetToggleColors();
        InitStarSelectionGrid();

        almanacTitle.text = StringsConstants.dogs;
        selectStarsAllLbl.text = StringsConstants.all;
        searchInput.defaultText = StringsConstants.type_to_search + "...";

        // Each handler acts only when its toggle becomes checked, so a toggle being unchecked in
        // the same change does not trigger a rebuild.
        EventDelegate.Add(dogAllBtn.onChange, delegate () {
            if (dogAllBtn.value) ChangeDogCategory(DogCategory.all);
        });

        EventDelegate.Add(dogSportingBtn.onChange, delegate () {
            if (dogSportingBtn.value) ChangeDogCategory(DogCategory.sporting);
        });

        EventDelegate.Add(dogHerdingBtn.onChange, delegate () {
            if (dogHerdingBtn.value) ChangeDogCategory(DogCategory.herding);
        });

        EventDelegate.Add(dogHoundBtn.onChange, delegate () {
            if (dogHoundBtn.value) ChangeDogCategory(DogCategory.hound);
        });

        EventDelegate.Add(dogTerriersBtn.onChange, delegate () {
            if (dogTerriersBtn.value) ChangeDogCategory(DogCategory.terrier);
        });

        EventDelegate.Add(dogToyBtn.onChange, delegate () {
            if (dogToyBtn.value) ChangeDogCategory(DogCategory.toy);
        });

        EventDelegate.Add(closeBtn.onClick, Hide);
        EventDelegate.Add(selectStarsBtn.onClick, SelectStarBtnClicked);
        EventDelegate.Add(searchBtn.onClick, SearchBtnClicked);

        almanacItemPrefab = Resources.Load<GameObject>("Prefabs/AlmanacItem");

        // curCategory already defaults to all, so if this fires the all-toggle handler,
        // ChangeDogCategory returns early. The explicit ShowView then builds the first grid with
        // no star filter and an empty search.
        dogAllBtn.value = true;
        ShowView(DogCategory.all, 0, string.Empty);
    }

    /// <summary>
    /// isStarted lets LateUpdate begin its frame count; Reposition lays out the items created in
    /// Awake.
    /// </summary>
    private void Start()
    {
        isStarted = true;
        almanacItemsGrid.Reposition();
    }

    private void LateUpdate()
    {
        if (isStarted && setGridPosition)
        {
            curFrames++;
            if (curFrames >= frameCount)
            {
                setGridPosition = false;
                InitDogsGridPosition();
            }
        }
    }

    /// <summary>
    /// Resets the scroll position and closes the star picker, then rebuilds from the stored
    /// filters, so unlock states are queried again each time the dialog opens.
    /// </summary>
    public override void Show()
    {
        base.Show();

        almanacItemsPanel.GetComponent<UIScrollView>().ResetPosition();

        selectStarsGridPanel.SetActive(false);
        ShowView(curCategory, curStarsCount, curSearchValue);

        AnalyticsManager.instance.LogBaseParrams(AnalyticsManager.EVENT_OPEN_ALMANAC);
    }

    /// <summary>
    /// Paints both the normal and the checked background of each category toggle with that
    /// category's style colour.
    /// </summary>
    public void SetToggleColors()
    {
        dogAllBg.color = styleColors[(int)DogCategory.all];
        dogAllBgChecked.color = styleColors[(int)DogCategory.all];

        dogSportingBg.color = styleColors[(int)DogCategory.sporting];
        dogSportingBgChecked.color = styleColors[(int)DogCategory.sporting];

        dogHerdingBg.color = styleColors[(int)DogCategory.herding];
        dogHerdingBgChecked.color = styleColors[(int)DogCategory.herding];

        dogHoundsBg.color = styleColors[(int)DogCategory.hound];
        dogHoundsBgChecked.color = styleColors[(int)DogCategory.hound];

        dogTerriersBg.color = styleColors[(int)DogCategory.terrier];
        dogTerriersBgChecked.color = styleColors[(int)DogCategory.terrier];

        dogToyBg.color = styleColors[(int)DogCategory.toy];
        dogToyBgChecked.color = styleColors[(int)DogCategory.toy];
    }

    /// <summary>
    /// Skips the rebuild when the chosen category is already shown; otherwise the current star and
    /// search filters are kept.
    /// </summary>
    public void ChangeDogCategory(DogCategory category)
    {
        if (curCategory == category)
        {
            return;
        }

        ShowCategoryView(category);
    }

    public void InitStyleData()
    {
        stylesCount = Enum.GetNames(typeof(DogCategory)).Length;

        styleColors = new Color[stylesCount];

        // Each colour is stored at its category's int value; sporting gets dogMoloserColor,
        // matching the molosser shop list chosen in GetShopCategory.
        styleColors[(int)DogCategory.all] = dogAllColor;
        styleColors[(int)DogCategory.sporting] = dogMoloserColor;
        styleColors[(int)DogCategory.herding] = dogHerdingColor;
        styleColors[(int)DogCategory.hound] = dogHoundColor;
        styleColors[(int)DogCategory.terrier] = dogTerrierColor;
        styleColors[(int)DogCategory.toy] = dogToyColor;
    }

    /// <summary>
    /// Places the grid so the centre of its first cell sits gridLeftOffset right of and
    /// gridTopOffset below the panel's top-left corner. For example, an 800 by 600 panel with 200
    /// by 250 cells gives (-400 + 100 + 7, 300 - 125 - 7) = (-293, 168). The panel's BoxCollider is
    /// also resized to the full panel.
    /// </summary>
    private void InitDogsGridPosition()
    {
        float gridStartX = -almanacItemsPanel.width / 2f + almanacItemsGrid.cellWidth / 2f + gridLeftOffset;
        float gridStartY = almanacItemsPanel.height / 2f - almanacItemsGrid.cellHeight / 2f - gridTopOffset;
        almanacItemsGrid.transform.localPosition = new Vector3(gridStartX, gridStartY, 0f);
        BoxCollider boxCollider = almanacItemsPanel.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(almanacItemsPanel.width, almanacItemsPanel.height, 0f);
    }

    /// <summary>
    /// Builds four star-choice items. The background height is two button heights plus three cell
    /// heights, e.g. 2 * 40 + 3 * 50 = 230, and the grid starts 1.5 button heights below its
    /// origin.
    /// </summary>
    private void InitStarSelectionGrid()
    {
        int starsVarriantsCount = 4;

        int gridHeight = (int)(
                2 * selectStarsBtnBg.height +
                (starsVarriantsCount - 1) * selectStarsGrid.cellHeight
        );

        selectStarsGridBg.height = gridHeight;
        selectStarsGrid.transform.localPosition = Vector3.down * 1.5f * selectStarsBtnBg.height;

        GameObject selectStarsItemPrefab = Resources.Load<GameObject>("Prefabs/SelectStarsItem");

        for (int i = 0; i < starsVarriantsCount; i++)
        {
            AlmanacStarsItem selectStarsItem = 
                NGUITools.AddChild(selectStarsGrid.gameObject, selectStarsItemPrefab).GetComponent<AlmanacStarsItem>();

            // Items get the values 1 to 4, not the zero-based loop index.
            selectStarsItem.InitItem(i + 1);
        }
    }

    /// <summary>
    /// Builds a bool array in which only the chosen category is true, so exactly one category shows
    /// its large selected image and every other one shows its mini image. dynamicSprite takes the
    /// chosen category's colour.
    /// </summary>
    public void SetDogToggleStyle(DogCategory category)
    {
        bool[] styleParams = new bool[stylesCount];
        styleParams[(int)category] = true;

        bool value = styleParams[(int)DogCategory.all];
        dogAllSelectedImg.gameObject.SetActive(value);
        dogAllSelectedImgMini.gameObject.SetActive(!value);

        value = styleParams[(int)DogCategory.sporting];
        dogSportingSelectedImg.gameObject.SetActive(value);
        dogSportingSelectedImgMini.gameObject.SetActive(!value);

        value = styleParams[(int)DogCategory.herding];
        dogHerdingSelectedImg.gameObject.SetActive(value);
        dogHerdingSelectedImgMini.gameObject.SetActive(!value);

        value = styleParams[(int)DogCategory.hound];
        dogHoundsSelectedImg.gameObject.SetActive(value);
        dogHoundsSelectedImgMini.gameObject.SetActive(!value);

        value = styleParams[(int)DogCategory.terrier];
        dogTerriersSelectedImg.gameObject.SetActive(value);
        dogTerriersSelectedImgMini.gameObject.SetActive(!value);

        value = styleParams[(int)DogCategory.toy];
        dogToySelectedImg.gameObject.SetActive(value);
        dogToySelectedImgMini.gameObject.SetActive(!value);

        dynamicSprite.color = styleColors[(int)category];
    }

    public void ShowCategoryView(DogCategory category)
    {
        ShowView(category, curStarsCount, curSearchValue);
    }

    /// <summary>
    /// Replaces only the star filter and keeps the category and search; the picker is hidden before
    /// the rebuild.
    /// </summary>
    public void StarsSelected(int count)
    {
        selectStarsGridPanel.SetActive(false);
        ShowView(curCategory, count, curSearchValue);
    }

    /// <summary>
    /// The search text is read only when the button is clicked; typing alone does not filter.
    /// </summary>
    private void SearchBtnClicked()
    {
        ShowView(curCategory, curStarsCount, searchInput.value);
    }

    /// <summary>
    /// The one path for every filter change. The values are stored first so that a later Show can
    /// reapply them.
    /// </summary>
    public void ShowView(DogCategory category, int starCount, string searchValue)
    {
        curCategory = category;
        curStarsCount = starCount;
        curSearchValue = searchValue;

        SetDogToggleStyle(curCategory);
        SetStarsView(curStarsCount);

        string shopCategory = GetShopCategory(curCategory);
        CreateAlmanacItems(shopCategory, curStarsCount, curSearchValue);
    }

    /// <summary>
    /// Maps each DogCategory to its ShopDataManager list key; any value outside the enum falls back
    /// to the all list.
    /// </summary>
    public string GetShopCategory(DogCategory category)
    {
        switch (category)
        {
            case DogCategory.all               : return ShopDataManager.CATEGORY_ALL_BIRDS;
            case DogCategory.herding           : return ShopDataManager.CATEGORY_HERDING_BIRDS;
            case DogCategory.hound             : return ShopDataManager.CATEGORY_HOUND_BIRDS;
            case DogCategory.sporting          : return ShopDataManager.CATEGORY_MOLOSSER_BIRDS;
            case DogCategory.terrier           : return ShopDataManager.CATEGORY_TERRIER_BIRDS;
            case DogCategory.toy               : return ShopDataManager.CATEGORY_TOY_BIRDS;
            default                                   : return ShopDataManager.CATEGORY_ALL_BIRDS;
        }
    }

    /// <summary>
    /// Only stores the offer. It takes effect at the next ShowView, for example from Show, and
    /// passing null returns the dialog to the full almanac.
    /// </summary>
    public void Init(OfferData offerData)
    {
        this.offerData = offerData;
    }

    /// <summary>
    /// Clears the grid, filters the category list, sorts it, then creates one CollectionItem per
    /// shown entry and updates the counter.
    /// </summary>
    public void CreateAlmanacItems(string shopCategory, int starCount, string searchValue)
    {
        ClearGrid();

        List<FlingerItemData> items = ShopDataManager.GetInstance().GetList(shopCategory);
        List<FlingerItemData> filteredItems = new List<FlingerItemData>();

        for (int item = 0; item < items.Count; item++)
        {
            // Each list entry is cast to ShopBirdData, so the list is expected to hold only that
            // type.
            ShopBirdData dog = items[item] as ShopBirdData;

            // A starCount of 0 or less keeps every rarity; otherwise only entries whose RarityId
            // equals starCount pass.
            if (starCount < 1 || dog.RarityId == starCount)
            {
                if (DogContainsSearchValue(dog, searchValue))
                {
                    filteredItems.Add(items[item]);
                }
            }
        }

        // Pairwise exchange sort by RarityId, ascending when there is no offer. It is not stable:
        // [2a, 2b, 1] ends as [1, 2b, 2a].
        if (offerData == null)
        {
            for (int i = 0; i < filteredItems.Count - 1; i++)
            {
                for (int j = i + 1; j < filteredItems.Count; j++)
                {
                    ShopBirdData a = filteredItems[i] as ShopBirdData;
                    ShopBirdData b = filteredItems[j] as ShopBirdData;

                    if (a.RarityId > b.RarityId)
                    {
                        FlingerItemData tmp = filteredItems[i];
                        filteredItems[i] = filteredItems[j];
                        filteredItems[j] = tmp;
                    }
                }
            }
        }
        else
        {
            // The same exchange sort, descending, used for the offer view.
            for (int i = 0; i < filteredItems.Count - 1; i++)
            {
                for (int j = i + 1; j < filteredItems.Count; j++)
                {
                    ShopBirdData a = filteredItems[i] as ShopBirdData;
                    ShopBirdData b = filteredItems[j] as ShopBirdData;

                    if (a.RarityId < b.RarityId)
                    {
                        FlingerItemData tmp = filteredItems[i];
                        filteredItems[i] = filteredItems[j];
                        filteredItems[j] = tmp;
                    }
                }
            }
        }

        // countAll counts all filtered entries. countUnlocked grows only in the no-offer branch,
        // so with an offer the counter reads 0/countAll. Without an offer, 5 filtered dogs with 2
        // unlocked show "2/5".
        int countAll = filteredItems.Count;
        int countUnlocked = 0;
        for (int item = 0; item < filteredItems.Count; item++) 
        {
            if (offerData == null)
            {
                CollectionItem almanacItem = 
                    NGUITools.AddChild(almanacItemsGrid.gameObject, almanacItemPrefab).GetComponent<CollectionItem>();
                almanacItem.Init(filteredItems[item]);
                almanacItems.Add(almanacItem);

                if (DataManager.GetInstanse().userData.CheckIfPetIsUnlocked(filteredItems[item].birdId))
                {
                    countUnlocked++;
                }
            }
            else
            {
                // In offer mode, unlocked dogs are left out of the grid entirely.
                if (!DataManager.GetInstanse().userData.CheckIfPetIsUnlocked(filteredItems[item].birdId))
                {
                    CollectionItem almanacItem =
                        NGUITools.AddChild(almanacItemsGrid.gameObject, almanacItemPrefab).GetComponent<CollectionItem>();
                    almanacItem.InitMiniShopView(filteredItems[item], offerData);
                    almanacItems.Add(almanacItem);
                }
            }
        }

        SetDogsCount(countUnlocked, countAll);
        // The grid is laid out again after its children change, and the scroll view position is
        // reset.
        almanacItemsGrid.Reposition();
        almanacItemsPanel.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Returns true when any run of consecutive words in the lowercased geneName or Title starts
    /// with the query, as TextArrayContainStr defines it. The empty test uses searchValue, while
    /// the compared text is read from searchInput and lowercased.
    /// </summary>
    public bool DogContainsSearchValue(ShopBirdData shopDog, string searchValue)
    {
        if (searchValue == string.Empty)
        {
            return true;
        }

        string texLower = searchInput.value.ToLower();

        string[] geneNameWords = shopDog.geneName.ToLower().Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);
        string[] titleWords = shopDog.Title.ToLower().Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < geneNameWords.Length; i++)
        {
            if (TextArrayContainStr(geneNameWords, texLower, i))
            {
                return true;
            }
        }

        for (int i = 0; i < titleWords.Length; i++)
        {
            if (TextArrayContainStr(titleWords, texLower, i))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Recursively checks whether str matches from word wordIndex onward. Each whole word must
    /// match and be followed by one separator, and only the final piece of str needs to be a prefix
    /// of its word. For ["golden","retriever"], "golden re" matches word 0, finds a space, then
    /// recurses with "re" at index 1, a prefix of "retriever". An empty str matches; running past
    /// the last word fails.
    /// </summary>
    public bool TextArrayContainStr(string[] arr, string str, int wordIndex = 0)
    {
        if (str == string.Empty)
        {
            return true;
        }

        if (wordIndex >= arr.Length)
        {
            return false;
        }

        string word = arr[wordIndex];

        // Returns true as soon as the whole query is used up inside this word, so a partial last
        // word is enough.
        for (int ch = 0; ch < word.Length; ch++)
        {
            if (str[ch] != word[ch])
            {
                return false;
            }

            if (ch + 1 == str.Length)
            {
                return true;
            }
        }

        // Reached only when every character of the word matched and str is longer than the word,
        // so str[word.Length] exists.
        char c = str[word.Length];
        for (int i = 0; i < charSeparators.Length; i++)
        {
            if (c == charSeparators[i])
            {
                // A query that ends in a separator leaves rest empty, which the recursive call
                // accepts at once; e.g. "golden " returns true.
                string rest = str.Substring(word.Length + 1);
                return TextArrayContainStr(arr, rest, wordIndex + 1);
            }
        }

        return false;
    }

    /// <summary>
    /// Destroys the grid children and empties almanacItems together, so the list holds only items
    /// of the current view.
    /// </summary>
    public void ClearGrid()
    {
        while(almanacItemsGrid.transform.childCount > 0)
        {
            NGUITools.Destroy(almanacItemsGrid.transform.GetChild(0));
        }

        almanacItems.Clear();
    }

    /// <summary>
    /// Shows the first starCount children of currentStarsContainer and hides the rest; 0 hides them
    /// all.
    /// </summary>
    private void SetStarsView(int starCount)
    {
        for (int i = 0; i < currentStarsContainer.childCount; i++)
        {
            currentStarsContainer.GetChild(i).gameObject.SetActive(i < starCount);
        }
    }

    /// <summary>
    /// Formats the counter as unlocked/total, e.g. "2/5".
    /// </summary>
    private void SetDogsCount(int unlocked, int all)
    {
        capacity.text = string.Format("{0}/{1}", unlocked, all);
    }

    /// <summary>
    /// Opens the star picker if it is closed and closes it if it is open.
    /// </summary>
    private void SelectStarBtnClicked()
    {
        selectStarsGridPanel.SetActive(!selectStarsGridPanel.activeSelf);
    }
}
