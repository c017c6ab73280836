/*
 * Plays a chapter's prologue as a series of slides. Show loads the chapter prefab, and Init finds
 * each slide's texture, bubble and label by numbered names, resolves its text, shrinks everything
 * to zero and animates slide 0. Each click on the container reveals the next slide with scale
 * tweens and typewriter text. After the last slide, Hide marks the prologue passed, clears the
 * lists and prefab and opens the quest story dialog.
 */
using System.Collections.Generic;
using manager;
using UnityEngine;

public class PrologueDialog: Dialog {

    public GameObject prefabsContainer;

    Vector3 startScale = new Vector3(0, 0, 0);
    Vector3 endScale = new Vector3(1, 1, 1);
    float time = 0.2f;

    List<GameObject> prologueItems = new List<GameObject>();
    List<GameObject> prologueBubbleItems = new List<GameObject>();
    List<GameObject> prologueItemsTexts = new List<GameObject>();

    List<string> prologueItemsStrings = new List<string>();

    private static readonly string SLIDE_STRING = "Slide String ";
    private static readonly string SLIDE_BUBBLE_TEXT = "Slide Bubble Text ";
    private static readonly string SLIDE_TEXTURE = "Slide Texture ";
    private static readonly string SLIDE_BUBBLE_BG = "Slide Bubble Bg ";

    /// <summary>
    /// Starts at 1 because Init already shows slide 0, and Hide resets it. With three slides,
    /// clicks show slides 1 and 2, and the third click hides the dialog.
    /// </summary>
    int curIndex = 1;
    void Start () {
        EventDelegate.Add (prefabsContainer.GetComponent<UIButton> ().onClick, MainClick);
    }

    public void MainClick() {
        // With empty lists, such as when no prefab loaded, the first click hides the dialog.
        if (curIndex >= prologueItems.Count) {
            Hide ();
        } else {
            AnimScaleTextures (prologueItems[curIndex],
                               prologueBubbleItems[curIndex],
                               prologueItemsTexts [curIndex], curIndex);
            curIndex++;
        }
    }

    public override void InitDialogMode() {
        dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
    }

    public override void Show() {
        base.Show();
        Init();
    }

    public void ScaleDownTextureObjects () {
        for(int i = 0; i < prologueItems.Count; i++) {
            prologueItems [i].transform.localScale = startScale;
        }
    }

    public void ScaleDownBubbleObjects() {
        for(int i = 0; i < prologueItems.Count; i++) {
            prologueBubbleItems[i].transform.localScale = startScale;
        }
    }

    /// <summary>
    /// The texture grows over 0.2 s, and the bubble waits 0.2 s so it starts after the texture. The
    /// index parameter selects the slide's string.
    /// </summary>
    public void AnimScaleTextures(GameObject textureGO, GameObject bubbleGO, GameObject textGO, int curIndex) {
        iTween.ScaleTo (textureGO,      iTween.Hash ("scale", endScale, "time", time, "easetype", "linear"));
        iTween.ScaleTo (bubbleGO,       iTween.Hash ("scale", endScale, "delay", 0.2f, "time", time, "easetype", "linear"));

        PlayTypewriteEffect (textGO, prologueItemsStrings [curIndex]);
    }


    public void Init() {
        LoadProloguePrefab();
        // Without a prefab for this chapter the dialog has hidden itself and there are no slides.
        if (prefabsContainer.transform.childCount == 0) {
            return;
        }

        // The slide count is the child count of the prefab's root. Names are numbered from 1, and
        // GameObject.Find searches the scene by name and finds only active objects.
        for(int i = 0; i < prefabsContainer.transform.GetChild(0).gameObject.transform.childCount; i++) {
            prologueItems.Add (GameObject.Find(SLIDE_TEXTURE + (i + 1)).gameObject);
        }

        for(int i = 0; i < prefabsContainer.transform.GetChild(0).gameObject.transform.childCount; i++) {
            prologueBubbleItems.Add(GameObject.Find(SLIDE_BUBBLE_BG + (i + 1)).gameObject);
        }

        for (int i = 0; i < prefabsContainer.transform.GetChild(0).gameObject.transform.childCount; i++) {
            prologueItemsTexts.Add(GameObject.Find(SLIDE_BUBBLE_TEXT + (i + 1)).gameObject);
        }

        var chapterNumber = QuestsManager.GetInstance ().currentChapter;

        for (int i = 0; i < prefabsContainer.transform.GetChild(0).gameObject.transform.childCount; i++) {
            // Localized text wins; an empty result falls back to the text already on the prefab's
            // numbered label.
            string text = LocalizationManager.instance.GetPrologByChapterIdAndTextIndex (chapterNumber, i + 1);

            if (text == string.Empty) {
                text = GameObject.Find (SLIDE_STRING + (i + 1)).gameObject.GetComponent<UILabel> ().text;
            }

            prologueItemsStrings.Add (text);
        }

        // Every slide starts at zero scale, so only animated slides become visible.
        ScaleDownTextureObjects ();
        ScaleDownBubbleObjects ();
        AnimScaleTextures (prologueItems [0], prologueBubbleItems [0], prologueItemsTexts [0], 0);
    }

    /// <summary>
    /// Strips the typewriter from every slide's label first so only this label types, then sets the
    /// text and adds a fresh effect at 50 characters per second.
    /// </summary>
    public void PlayTypewriteEffect(GameObject gameObject, string text) {
        ResetView();

        gameObject.GetComponent<UILabel>().text = text;

        gameObject.AddComponent<TypewriterEffect>();
        gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 50;
        gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
    }

    public void ResetTypeWriterEffectSettings(GameObject gameObject) {
        if(gameObject.GetComponent<TypewriterEffect>() != null) {
            Destroy(gameObject.GetComponent<TypewriterEffect>());
        }
    }

    public void ResetView() {
        for(int i = 0; i < prologueItemsTexts.Count; i++) {
            ResetTypeWriterEffectSettings(prologueItemsTexts[i]);
        }
    }

    /// <summary>
    /// The previous prologue is cleared first. Without a prefab for this chapter the dialog hides
    /// at once.
    /// </summary>
    public void LoadProloguePrefab() {
        NGUITools.DestroyChildren(prefabsContainer.gameObject.transform);
        GameObject loadedPrefap = AssetBundleManager.GetInstance().getCurrentChapterPrologue();
        if (loadedPrefap != null) {
            NGUITools.AddChild(prefabsContainer.gameObject, loadedPrefap);
        } else {
            Hide();
        }
    }

    public override void Hide() {
        base.Hide();

        // Set on every hide, including when no prefab was found for the chapter.
        PreferenceManager.getInstance().SetPrologDialogPassed(true);

        prologueItems.Clear();
        prologueBubbleItems.Clear();
        prologueItemsTexts.Clear();
        prologueItemsStrings.Clear();

        NGUITools.DestroyChildren (prefabsContainer.gameObject.transform);
        curIndex = 1;

        // Closing always hands over to the quest story dialog, which checks its quest tab and
        // shows the story quest's bubble.
        DialogManager.GetInstance().ShowQuestsStoryDialog(true);
        GameScene.instance.questStoryDialog.CheckQuestTab();

        var storyQuestModel = QuestsManager.GetInstance().GetStoryQuestData();
        GameScene.instance.questStoryDialog.ShowQuestTabBubble(storyQuestModel);
    }

    // Update is called once per frame
    void Update () {

    }
}
