/*
 * Announces a completed quest. Start sets the localized title and button text and makes OK hide
 * the dialog. InitQuestName fills in the quest title and picks the daily or regular icon, choosing
 * only by the isDailyQuest argument. The dialog registers the queue-last mode.
 */
using UnityEngine;
using data;

public class QuestCompleteDialog : Dialog {

    public UILabel title;
    public UILabel okLabel;
    public UILabel questTitle;
    public UIButton okBtn;
    public UISprite questIcon;

    private static readonly string DAILY_QUEST_ICON_NAME = "dailyQuestIcon";
    private static readonly string QUEST_ICON_NAME = "questCompleteIcon";

    // Use this for initialization
    void Start () {
        title.text = StringsConstants.quest_completed_new_line;
        okLabel.text = StringsConstants.tap_to_see_reward;

        EventDelegate.Add(okBtn.onClick, Hide);
    }

    public override void InitDialogMode() {
        dialogModes.Add(Dialog.MODE_TYPE_QUEUE_LAST);
    }

    public void InitQuestName(QuestData questData, bool isDailyQuest) {
        questTitle.text = questData.Title;

        if(isDailyQuest) {
            questIcon.spriteName = DAILY_QUEST_ICON_NAME;
        } else {
            questIcon.spriteName = QUEST_ICON_NAME;
        }
    }

    // Update is called once per frame
    void Update () {

    }
}
