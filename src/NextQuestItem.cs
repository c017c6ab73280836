/*
 * Shows one dog that a quest requires: its level, a gene sprite named "gene_" plus the gene id,
 * and one half-scale star per rarity point. Init runs the steps in order, and CreateStarView
 * clears the old stars before adding new ones.
 */
using System;
using util;
using manager;
using data;
using UnityEngine;

public class NextQuestItem : MonoBehaviour
{
    public UISprite geneImage;

    public UILabel level;

    public UILabel levelText;

    public QuestData.QuestInputReqData dogData;

    public UIGrid starGrid;

    public GameObject starPrefab;

    void Start ()
    {        
    }

    void Update ()
    {
    }

    public void Init (QuestData.QuestInputReqData data)
    {
        this.dogData = data;
        this.level.text = data.level.ToString ();
        this.levelText.text = StringsConstants.level;
        SetGeneImage (data);
        CreateStarView (data);
    }

    public void SetGeneImage (QuestData.QuestInputReqData data)
    {
        geneImage.spriteName = "gene_" + data.geneId;
    }

    public void CreateStarView (QuestData.QuestInputReqData data)
    {
        ClearStarView ();
        // A rarityId of 3 creates three stars; zero or a negative value leaves the grid empty.
        for (int i = 0; i < data.rarityId; i++)
            CreateStarItem ();
    }

    public void CreateStarItem ()
    {
        try {
            // Failures are logged and rethrown, so the remaining stars are not created.
            var uiItem = NGUITools.AddChildOriginalScale (starGrid.gameObject, starPrefab).GetComponent<UISprite> ();
            uiItem.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
        } catch (Exception ex) {
            Debug.Log (ex.Message);
            Debug.Log (ex.StackTrace);
            throw(ex);
        }
        starGrid.Reposition ();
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
}
