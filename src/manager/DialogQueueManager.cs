/*
 * Keeps one ordered queue of dialogs and decides when each one opens. Dialogs arrive through
 * PrepareDialog. Force-show and sub-dialog modes open them at once, while the queue modes add them
 * to the front or back of a linked list that Update drains one at a time. The front entry stays in
 * the list while it is open and is removed only when unblockNextDialog reports it closed; that
 * call also decides whether Update may open the next one. Each add or remove saves every queued
 * reward as one JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using manager;
using UnityEngine;


namespace manager
{
    public class DialogQueueManager : MonoBehaviour
    {
        private LinkedList<QueueData> dialogQueue;
        /// <summary>
        /// The last dialog shown by any path; ResetQueue hides it.
        /// </summary>
        private Dialog currentDialog;
        private Dialog shownQueueDialog;//queued dialog that is open now, null when none
        public static DialogQueueManager instance;
        private bool nextFromQueue = true;//trigger true when dialog closed. used to unlock next dialog from queue 
        private bool unBlockQueue = true;//using false for sub dialogs, two trigger lock might finished conflicting

        private DialogQueueManager()
        {

        }

        /// <summary>
        /// The first component to wake becomes the shared instance; a later duplicate removes only
        /// itself.
        /// </summary>
        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                Destroy(this);
            }
        }

        /// <summary>
        /// Takes the dialog that just closed. Trace: queue [A, B] with A open. When A closes, A
        /// leaves the front, shownQueueDialog clears, and unBlockQueue is true, so nextFromQueue
        /// turns on and the next Update opens B. If sub-dialog S had opened over A, closing S only
        /// turns unBlockQueue back on, and the queue stays held until A closes.
        /// </summary>
        public void unblockNextDialog(Dialog closedDialog)
        {
            RemoveDialogFirst(closedDialog);
            if (closedDialog.Equals(shownQueueDialog))
            {
                shownQueueDialog = null;
            }

            if (!unBlockQueue)
            {
                unBlockQueue = true;
            }
            else if (shownQueueDialog == null)
            {
                nextFromQueue = true;
            }
        }

        public void PrepareDialog(Dialog dialog, string dialogMode, List<RewardData> dialogData = null, bool giveRewards = true)
        {
            // Allowed modes are built on first use; a mode the dialog does not allow is logged and
            // dropped.
            if (dialog.GetDialogModes().Count == 0)
            {
                dialog.InitDialogMode();
            }

            if (dialog.GetDialogModes().Contains(dialogMode))
            {
                if (dialogMode.Equals(Dialog.MODE_TYPE_QUEUE_FIRST))
                {
                    AddDialogFirst(dialog, dialogData, giveRewards);
                }
                else if (dialogMode.Equals(Dialog.MODE_TYPE_QUEUE_LAST))
                {
                    AddDialogLast(dialog, dialogData, giveRewards);
                }
                else if (dialogMode.Equals(Dialog.MODE_TYPE_FORCE_SHOW))
                {
                    // Holds the queue shut; it reopens when a dialog closes while no queued dialog
                    // is shown.
                    nextFromQueue = false;
                    ForceShow(dialog, dialogData ,giveRewards);
                }
                else if (dialogMode.Equals(Dialog.MODE_TYPE_SUB_DIALOG))
                {
                    nextFromQueue = false;
                    // unBlockQueue goes false as well, so this popup's close only re-arms that
                    // flag instead of releasing the queue.
                    unBlockQueue = false;
                    ForceShow(dialog, dialogData, giveRewards);
                }
            }
            else
            {
                Debug.LogError("----Your dialog cant be this type. Please check Dialog Types "+ dialogMode);
            }

        }

        private void ForceShow(Dialog dialog, List<RewardData> dialogData = null, bool giveRewards = true)
        {
            dialog.Show();
            currentDialog = dialog;

            // Rewards are granted now only when the caller allows it and the dialog gives rewards
            // instantly. Otherwise the entry goes to the queue front, which also saves it.
            if (dialogData != null)
            {
                dialog.InitRewardView(dialogData);
                if (giveRewards && dialog.instantlyGiveReward)
                {
                    RewardManager.GetInstance().AddAllRewardsAndSync(dialogData);
                }
                else
                {
                    AddDialogFirst(dialog, dialogData, giveRewards);
                }
            }
        }

        private void ShowNextDialog()
        {

            // The entry is not removed here; RemoveDialogFirst drops it when that dialog closes.
            if (dialogQueue.First != null)
            {
                var queueData = dialogQueue.First.Value;

                shownQueueDialog = queueData.dialog;
                queueData.dialog.Show();
                currentDialog = queueData.dialog;
                if (queueData.dialogData != null)
                {
                    queueData.dialog.InitRewardView(queueData.dialogData);
                    if (queueData.giveRewards && queueData.dialog.instantlyGiveReward)
                    {
                        RewardManager.GetInstance().AddAllRewardsAndSync(queueData.dialogData);
                    }
                }
            }
        }

        private void RemoveCurrontDialog(LinkedListNode<QueueData> firstDialog)
        {
            if (firstDialog.List != null)
            {
                dialogQueue.Remove(firstDialog);
            }
        }

        private void RemoveDialogFirst(Dialog closedDialog)
        {
            if (dialogQueue.First != null)
            {
                // Removes only when the closed dialog is the front entry, so a force-shown or sub
                // dialog that closes leaves the list intact.
                if (dialogQueue.First.List != null && closedDialog.Equals(dialogQueue.First.Value.dialog))
                {
                    dialogQueue.RemoveFirst();
                    ConvertDataToStringAndSave();
                }
            }
        }

        private void RemoveDialogLast()
        {
            if (dialogQueue.Last != null)
            {
                if (dialogQueue.Last.List != null)
                {
                    dialogQueue.RemoveLast();
                    ConvertDataToStringAndSave();
                }
            }
        }

        private void AddDialogFirst(Dialog dialog, List<RewardData> dialogData = null,bool giveRewards = true)
        {
            QueueData qData = new QueueData(dialog, dialogData, giveRewards);

            this.dialogQueue.AddFirst(qData);
            ConvertDataToStringAndSave();
        }

        private void AddDialogLast(Dialog dialog, List<RewardData> dialogData = null, bool giveRewards = true)
        {
            QueueData qData = new QueueData(dialog, dialogData, giveRewards);

            this.dialogQueue.AddLast(qData);
            ConvertDataToStringAndSave();
        }

        // Use this for initialization
        void Start()
        {
            // The list exists only from Start on; ResetQueue checks it for null.
            dialogQueue = new LinkedList<QueueData>();
        }

        // Update is called once per frame
        public void Update()
        {
            // Opens at most one dialog per frame, and only while the game mode does not block
            // dialogs.
            if (nextFromQueue && dialogQueue.Count > 0 && CheckGameMode())
            {
                nextFromQueue = false;
                ShowNextDialog();
            }
        }

        private bool CheckGameMode()
        {
            return !GameModeManager.instance.blockDialogs;
        }


        public void ConvertDataToStringAndSave()
        {
            // Writes one JSON object holding every reward of every queued entry that has reward
            // data. Keys are counted from 1 across the whole queue. Example: entries [r1, r2], no
            // data, [r3] give {"1":r1,"2":r2,"3":r3}; an empty queue gives {}.
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            string commaInSide = ",";
            int rewardKey = 0;
            int i = 0;
            string comma;

            foreach (var item in dialogQueue)
            {
                  if (item.dialogData != null)
                  {
                    comma = ",";
                    // A separator goes before every group of rewards after the first one.
                    if (i > 0)
                    {
                        builder.Append(commaInSide);
                    }
                    i++;

                    for (var j = 0; j < item.dialogData.Count; j++)
                    {
                        rewardKey++;
                        // No comma after an entry's last reward; the next entry's separator comes
                        // from commaInSide.
                        if (j == item.dialogData.Count - 1)
                        {
                            comma = "";
                        }
                        var result = item.dialogData[j].asJson;
                        builder.Append("\"" + rewardKey + "\"" + ":" + MiniJSON.Json.Serialize(item.dialogData[j].asJson) + comma);
                    }
                }
                
            }
            builder.Append("}");

            PreferenceManager.getInstance().SaveRewardsList(builder.ToString());
        }

        public void ResetQueue()
        {
            // Hides the open dialog and empties the list; the flags and the saved reward string
            // are left as they are.
            if (currentDialog != null)
            {
                currentDialog.Hide();
            }
            if (dialogQueue != null && dialogQueue.Count > 0)
            {
                dialogQueue.Clear();
            }
        }
    }

    /// <summary>
    /// One queue entry: the dialog, its optional rewards, and whether those rewards may be granted.
    /// </summary>
    class QueueData
    {
        public bool giveRewards = true;

        public QueueData(Dialog d, List<RewardData> dData, bool gRewards)
        {
            this.dialog = d;
            this.dialogData = dData;
            this.giveRewards = gRewards;
        }

        public int index
        {
            get;
            set;
        }

        public Dialog dialog
        {
            get;
            set;
        }

        public List<RewardData> dialogData
        {
            get;
            set;
        }
    }
}
