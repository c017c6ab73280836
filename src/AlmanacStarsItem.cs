/*
 * A selectable row showing a centred run of stars. Selection is shared through the static
 * curSelectedItem, so at most one row shows its highlight. Selecting reports the row's star count
 * to the almanac dialog, and toggling off reports 0.
 */
using UnityEngine;

public class AlmanacStarsItem : MonoBehaviour {
    public static AlmanacStarsItem curSelectedItem;
    public Transform starsContainer;
    public UISprite selectedBg;
    public UIButton selectBtn;
    public int starWidth;

    private int starsCount { get; set; }

    private void Awake() {
        EventDelegate.Add(this.selectBtn.onClick, this.SelectItem);

        DeselectItem();
    }

    public void InitItem(int count) {
        // Counts outside one to the number of child stars are ignored, leaving the previous layout
        // and count.
        if (count < 1 || count > starsContainer.childCount)
            return;

        starsCount = count;

        // Example: count 3 and starWidth 20 give positions -20, 0 and 20.
        float pos = -(starsCount - 1) / 2.0f * starWidth;

        for (int i = 0, iMax = starsContainer.childCount; i < iMax; i++) {
            Transform star = starsContainer.GetChild(i);

            if (i < starsCount) {
                star.gameObject.SetActive(true);
                star.localPosition = Vector3.right * pos;

                pos += starWidth;
            }
            else {
                star.gameObject.SetActive(false);
            }
        }
    }

    public void SelectItem() {
        // This runs even when this row is the current one, so a second click clears its highlight
        // before the toggle-off branch.
        if (curSelectedItem != null)
            curSelectedItem.DeselectItem();

        if (curSelectedItem != this) {
            curSelectedItem = this;

            this.selectedBg.gameObject.SetActive(true);

            GameScene.instance.almanacDialog.StarsSelected(starsCount);
        }
        else {
            curSelectedItem = null;

            GameScene.instance.almanacDialog.StarsSelected(0);
        }
    }

    public void DeselectItem() {
        this.selectedBg.gameObject.SetActive(false);
    }
}
