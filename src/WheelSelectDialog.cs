/*
 * Lets the player pick a roulette tier for breeding. init works out the best tier from the train
 * points, names each wheel, fills lock texts for higher tiers and attaches click handlers only to
 * unlocked wheels. UpdateWheelButtons redraws every wheel as selected, locked or normal from
 * WheelIndex and bestWheel. The Start button stores the chosen index, starts breeding, and closes
 * this dialog and, if open, the quest story dialog.
 */
using System.Collections.Generic;
using data;
using manager;
using UnityEngine;
using util;

public class WheelSelectDialog : Dialog
{
    public UIButton CancelBtn;
    public UILabel moreTxt;
    public UILabel points;
    public UILabel yourPoints;
    public UILabel title;
    public UILabel start;
    public UIButton StartBtn;
    public List<UIButton> Wheels;
    public UILabel[] WheelNames;
    /// <summary>
    /// Holds -1 until init sets it to the best tier; afterwards it holds the wheel the player
    /// clicked.
    /// </summary>
    public int WheelIndex = -1;
    private int bestWheel;
    /// <summary>
    /// Lock texts indexed by tier. It has five slots, so rouletteData may hold at most five tiers.
    /// </summary>
    private string[] moreText = new string[5];

    /// <summary>
    /// Opened over the quest dialog's breed tab.
    /// </summary>
    public override void InitDialogMode()
    {
        dialogModes.Add(MODE_TYPE_SUB_DIALOG);
    }

    // Use this for initialization
    private void Start()
    {
        start.text = StringsConstants.start;
        title.text = StringsConstants.select_wheel;
        yourPoints.text = StringsConstants.your_points;

        EventDelegate.Add(CancelBtn.onClick, Hide);

        EventDelegate.Add(StartBtn.onClick, () =>
            {
                // The chosen tier is stored both on the breed manager and in preferences, before
                // the breeding starts.
                QuestsBreedManager.GetInstance().wheelIndex = WheelIndex;
                PreferenceManager.getInstance().SetWheelIndex(WheelIndex);
                QuestsBreedManager.GetInstance().InitBreeding();
                Hide();
                if (GameScene.instance.questStoryDialog.IsOpen)
                {
                    GameScene.instance.questStoryDialog.Hide();
                }
            }
        );
    }

    public void init()
    {
        var dogsGene = string.Empty;
        //Tiers selection:
        var rouletteData = DataManager.GetInstanse().userData.configData.rouletteDataList;
        var tier = Util.GetRouletteTireIndexByPoints(QuestsBreedManager.GetInstance().trainPoint);
        //Pionts Text:
        points.text = QuestsBreedManager.GetInstance().trainPoint.ToString();

        dogsGene += rouletteData[tier].name;
        // The child gene id comes from the first two selected dogs' gene ids; it is returned as a
        // string and parsed to int.
        var dogsGeneId = int.Parse(Util.GetChildGeneIdByParentsGenes(QuestsBreedManager.GetInstance().breedSelectedDogs[0].geneId, QuestsBreedManager.GetInstance().breedSelectedDogs[1].geneId));

        var traitName = LocalizationManager.instance.GetGeneNameById(dogsGeneId);
        if (traitName == string.Empty) // no longer needed, used just in case
        {
            traitName = DataManager.GetInstanse().userData.configData.geneIdNames[dogsGeneId];
        }
        dogsGene = dogsGene + ": " + traitName;

        // Example with four tiers and tier 1: the loop fills moreText[2] and moreText[3] with each
        // tier's point cost and name, and moreTxt shows moreText[2], the next tier up.
        if (tier < rouletteData.Count - 1) //not the max tier
        {
            for (var q = 1; q <= rouletteData.Count - 1 - tier; q++)
            {
                moreText[tier + q] = rouletteData[tier + q].point + " " + StringsConstants.for_text + "\n " + rouletteData[tier + q].name;
            }
            moreTxt.text = moreText[tier + 1];
        }
        else
        {
            moreTxt.text = string.Empty;
        }


        WheelIndex = tier;
        bestWheel = tier;

        // rouletteData needs at least as many entries as WheelNames.
        for (var j = 0; j < WheelNames.Length; j++)
        {
            WheelNames[j].text = rouletteData[j].name;
        }
        UpdateWheelButtons();
        //Add Button Listener
        for (var k = 0; k < Wheels.Count; k++)
        {
            // Old handlers are cleared on every init so the unlock state is rebuilt. Wheels above
            // bestWheel end up with no handler at all.
            Wheels[k].onClick.Clear();
            if (k <= bestWheel)
            {
                //for lambda
                int index = k;

                // index is a fresh copy on each iteration, so each handler selects its own wheel.
                EventDelegate.Add(Wheels[index].onClick, () =>
                    {
                        WheelIndex = index;
                        UpdateWheelButtons();
                    }
                );
            }
        }
    }

    public void UpdateWheelButtons()
    {
        for (var i = 0; i < Wheels.Count; i++)
        {
            // Selection is tested before the lock, so a selected wheel always shows as selected.
            // In the four-tier example, wheels 0 and 1 show normal or selected, and wheels 2 and 3
            // show locked with moreText[2] and moreText[3].
            if (i == WheelIndex) //selected
            {
                // Each wheel needs a "cont" child holding "normal", "selected" and "disabled"
                // objects. The locked state also needs "disabled/locked/lockText" with a UILabel.
                Wheels[i].transform.Find("cont").transform.Find("normal").gameObject.SetActive(false);
                Wheels[i].transform.Find("cont").transform.Find("selected").gameObject.SetActive(true);
                Wheels[i].transform.Find("cont").transform.Find("disabled").gameObject.SetActive(false);
                WheelNames[i].color = gameScene.textBrownColor;
            }
            else if (i > bestWheel) //disabled
            {
                Wheels[i].transform.Find("cont").transform.Find("normal").gameObject.SetActive(false);
                Wheels[i].transform.Find("cont").transform.Find("selected").gameObject.SetActive(false);
                Wheels[i].transform.Find("cont").transform.Find("disabled").gameObject.SetActive(true);
                Wheels[i].transform.Find("cont").transform.Find("disabled").transform.Find("locked").transform.Find("lockText").GetComponent<UILabel>().text = moreText[i];
                WheelNames[i].color = Color.white;
            }
            else //idle
            {
                Wheels[i].transform.Find("cont").transform.Find("normal").gameObject.SetActive(true);
                Wheels[i].transform.Find("cont").transform.Find("selected").gameObject.SetActive(false);
                Wheels[i].transform.Find("cont").transform.Find("disabled").gameObject.SetActive(false);
                WheelNames[i].color = gameScene.textBrownColor;
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
