/*
 * A support form that mails a title, email and detail text together with a star rating. Awake
 * fills the labels, clears the inputs and wires both buttons, and Init stores the rating used by
 * the next submit. After a send, further mail is switched off in user data and the support buttons
 * elsewhere are disabled. The form itself is cleared and hidden only once the request succeeds.
 */
using System;
using manager;
using data;
using loader;
using UnityEngine;
using util;

public class SupportDialog : Dialog {
    public UILabel dialogTitleLbl;
    public UILabel supportHintLbl;
    public UILabel titleLbl;
    public UILabel emailLbl;
    public UILabel detailLbl;
    public UILabel submitLbl;
    public UIButton closeBtn;

    public UIButton submitBtn;

    public UIInput titleInput;
    public UIInput emailInput;
    public UIInput detailInput;

    private int rateStars = 0;

    public override void InitDialogMode()
    {
        dialogModes.Add(Dialog.MODE_TYPE_FORCE_SHOW);
    }

    void Awake()
    {
        this.dialogTitleLbl.text = StringsConstants.support_dialog_title_str;
        this.supportHintLbl.text = StringsConstants.support_hint_str;
        this.titleLbl.text = StringsConstants.support_title_str;
        this.emailLbl.text = StringsConstants.support_email_str;
        this.detailLbl.text = StringsConstants.support_detail_str;
        this.submitLbl.text = StringsConstants.support_submit_str;
        this.titleInput.value = string.Empty;
        this.emailInput.value = string.Empty;
        this.detailInput.value = string.Empty;

        EventDelegate.Add(closeBtn.onClick, delegate ()
        {
            Hide();
        });
        EventDelegate.Add(submitBtn.onClick, delegate ()
        {
            // Sends only when the title or detail has text. An email alone is not enough and just
            // closes the dialog.
            if(titleInput.value != string.Empty || detailInput.value != string.Empty)
            {
                HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
                requestObject.onSuccess += delegate (System.Object jsonObject)
                {
                    // Input clearing and hiding go through RunOnMainThread, so they happen on
                    // Unity's main thread whatever thread the callback arrives on.
                    gameScene.RunOnMainThread(new GlobalScene.Runnable(delegate ()
                    {
                        this.titleInput.value = string.Empty;
                        this.emailInput.value = string.Empty;
                        this.detailInput.value = string.Empty;
                        Hide();
                    }));                    
                };
                HttpClientManager.getInstance().SendMail(emailInput.value, titleInput.value, detailInput.value, rateStars, requestObject);
                // These lines run right after the request is sent, not on success, so a failed
                // send still locks the support buttons.
                DataManager.GetInstanse().userData.canSendMail = false;
                gameScene.friendsDialogScript.profileTabScript.DisableSupportBtn();
                gameScene.settingsDialog.DisableSupportBtn();
                // Stores the time as whole seconds since the Unix epoch in UTC.
                PreferenceManager.getInstance().SetLastMailSendDate((int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
            }
            else
            {
                Hide();
            }
        });
    }

    public void Init(int rating = 0)
    {
        this.rateStars = rating;
    }
}
