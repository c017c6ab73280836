/*
 * Offers to double the food just earned in exchange for watching an ad. Init fills the current and
 * doubled amounts, Show wires the two buttons and sets the fixed texts, and StartAd either plays
 * the ad or shows a toast. Every close except a finished ad goes through the Hide override, which
 * logs and claims the normal food. A finished ad claims double food instead.
 */
using manager;
using UnityEngine;
using util;

public class DoubleFoodDialog : Dialog
{
    public UILabel currentFoodDesc;
    public UILabel doubleFoodLabel;
    public UILabel dobuleFoodDesc;
    public UIButton closeBtn;
    public UILabel offerDesc;
    public UILabel title;
    public UIButton watchAdBtn;
    public UILabel watchAdLabel;

    // Use this for initialization
    private void Start()
    {
    }

    public override void Show()
    {
        base.Show();
        EventDelegate.Add(closeBtn.onClick, Hide);
        EventDelegate.Add(watchAdBtn.onClick, StartAd);
        watchAdLabel.text = StringsConstants.double_it;
        title.text = StringsConstants.double_food_title;
        offerDesc.text = StringsConstants.watch_ad_and_get;
        doubleFoodLabel.text = "x2 " + StringsConstants.food + "!";
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public override void InitDialogMode()
    {
        dialogModes.Add(MODE_TYPE_FORCE_SHOW);
    }

    public void Init(int currentFoodCount)
    {
        // With currentFoodCount 15, the first label formats 15 into the earned text and the second
        // reads "30 " followed by the food word.
        currentFoodDesc.text = string.Format(StringsConstants.you_earned_food, currentFoodCount);
        dobuleFoodDesc.text = 2 * currentFoodCount + " " + StringsConstants.food;
    }

    public void StartAd()
    {
        AppPaused.ignoreHomeMode = true;
        if (AdvertManager.GetInstance().AdExists())
        {
            AdvertManager.GetInstance().ShowAd(() =>
                {
                    //double food
                    FoodDelivery.instance.ClaimDoubleFood();
                    // This calls the base Hide, not the override, so ClaimFood does not also run
                    // after ClaimDoubleFood.
                    base.Hide();
                    AnalyticsManager.instance.LogEventDoubleFoodAfterAd("No", (int)FoodDelivery.instance.userFoodContractData.producedFood);
                }, () =>
                {
                    Hide();
                }
            );
        }
        else
        {
            Util.ShowToastMassage(StringsConstants.no_video_available, Color.white, UtilConstants.TOAST_TIME);
        }
    }

    public override void Hide()
    {
        base.Hide();

        AnalyticsManager.instance.LogEventDoubleFoodAfterAd("No", (int)FoodDelivery.instance.userFoodContractData.producedFood);
        FoodDelivery.instance.ClaimFood();
    }
}
