/*
 * Lists selectable avatars in a grid of AvatarSelectItem children. InitAvatarSelectDialog rebuilds
 * the grid from a list of avatar ids, creating one item per id. It then checks the toggle of each
 * item whose id equals the user's stored avatar. Show repositions the grid and fills the localized
 * labels, and the dialog registers itself as a sub-dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using manager;
using UnityEngine;
using util;

public class AvatarSelectDialog : Dialog
{
    public UIGrid grid;
    public GameObject avatarSelectPrefab;
    public UIButton selectBtn;
    public int index;
    public UILabel choosePicLabel;
    public UILabel descLabel;
    public UILabel avatarSelecttext;
    public UILabel avatarSelectButtonText;

    private IList<AvatarSelectItem> avatarSelectItemList = new List<AvatarSelectItem>();

    // Use this for initialization
    void Start()
    {
        gameScene = GameScene.instance;
    }

    public override void InitDialogMode()
    {
        dialogModes.Add(MODE_TYPE_SUB_DIALOG);
    }

    public override void Show()
    {
        base.Show();
        RepositionGrid();

        avatarSelecttext.text = StringsConstants.avatar_select;
        avatarSelectButtonText.text = StringsConstants.select_text;
        choosePicLabel.text = StringsConstants.choose_a_profile_picture;

        descLabel.text = StringsConstants.select_a_picture;
    }

    /**
     * Inits the AvatarList
     */
    public void InitAvatarSelectDialog(List<string> avatars)
    {
        ClearView();
        CreateAvatars(avatars);
        CheckSelected();
    }

    private void CreateAvatars(List<string> avatars)
    {
        for (int i = 0; i < avatars.Count; i++)
        {
            CreateAvatarItem(avatars[i]);
        }
        
        grid.Reposition();
    }

    /// <summary>
    /// Ids are compared exactly with Equals. Every item matching the stored avatar has its toggle
    /// checked, and no toggle is unchecked here.
    /// </summary>
    private void CheckSelected()
    {
        for (int i = 0; i < avatarSelectItemList.Count; i++)
        {
            if (avatarSelectItemList[i].curAvatar.Equals(DataManager.GetInstanse().userData.avatar))
            {
                avatarSelectItemList[i].selectItemBtn.GetComponent<UIToggle>().value = true;
            }
        }
    }

    public void RepositionGrid()
    {
        if (grid != null)
        {
            grid.Reposition();
        }
    }
    
    /// <summary>
    /// Logs the message and stack trace of any failure while creating or initialising the item,
    /// then rethrows it so the caller still sees the failure.
    /// </summary>
    public void CreateAvatarItem(string avatarId)
    {
        try
        {
            AvatarSelectItem item = NGUITools.AddChild(grid.gameObject, avatarSelectPrefab).GetComponent<AvatarSelectItem>();
            item.Init(avatarId);
            avatarSelectItemList.Add(item);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            throw e;
        }
    }

    /// <summary>
    /// Empties the item list before destroying the grid's children, so the list never refers to
    /// destroyed items.
    /// </summary>
    public void ClearView()
    {
        avatarSelectItemList.Clear();

        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

}
