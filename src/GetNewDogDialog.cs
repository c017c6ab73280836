/*
 * Presents a "pick_dog" special offer. init chooses the offer record and which of the two offer
 * visuals is active, or sets noOffer. Show then fills the name, description and countdown from
 * that offer, and GetNow opens the almanac dialog for it. init must run before Show, because Show
 * reads offer whenever noOffer is false.
 */
using data;
using manager;
using UnityEngine;

public class GetNewDogDialog : Dialog
{
    public UIButton getNowBtn;
    public UILabel getNowLabel;
    public UIButton xBtn;

    public UISprite offer1;
    public UISprite offer2;
    public UITable textsTable;

    public UILabel currencyLabel;
    public UILabel priceLabel;
    public UILabel timerLabel;
    public UISprite timerBg;

    /// <summary>
    /// Set by init when no offer applies; Show then returns without opening the dialog.
    /// </summary>
    private bool noOffer;
    public OfferData offer;
    public UILabel title, description;

    // Use this for initialization
    private void Start()
    {
        EventDelegate.Add(xBtn.onClick, Hide);
        EventDelegate.Add(getNowBtn.onClick, GetNow);
        getNowLabel.text = StringsConstants.pick_a_dog;
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void InitDialogMode()
    {
        dialogModes.Add(MODE_TYPE_FORCE_SHOW);
        dialogModes.Add(MODE_TYPE_QUEUE_FIRST);
        dialogModes.Add(MODE_TYPE_QUEUE_LAST);
    }

    public override void Show()
    {

        if (noOffer)
        {
            return;
        }
        string popUpView = "pop_up_view";
        AnalyticsManager.instance
            .LogEventSpecialOfferPopUpDialog(AnalyticsManager.EVENT_SPECIAL_OFFER_POP_UP
                , popUpView, offer.OfferId);

        description.text = offer.Description;
        title.text = offer.Name;

        priceLabel.gameObject.SetActive(false);
        currencyLabel.gameObject.SetActive(false);
        textsTable.Reposition();
        // The timer is hidden only when both the relative Duration and the offer's EndDate in
        // allOffers are zero or below.
        if (offer.Duration <= 0 && SpecialOfferManager.GetInstance().allOffers[offer.OfferId].EndDate <= 0)
        {
            timerLabel.gameObject.SetActive(false);
            timerBg.gameObject.SetActive(false);
        }
        else
        {
            timerLabel.gameObject.SetActive(true);
            timerBg.gameObject.SetActive(true);
            long diff;
            if (offer.Duration > 0)
            {
                // Remaining time is Duration minus the time elapsed since CreateDate. With
                // Duration 3600, CreateDate 1000 and serverTime 1600, diff is 3600 - 600 = 3000.
                diff = ((offer.Duration) - (DataManager.GetInstanse().userData.serverTime - offer.CreateDate));
            }
            else
            {
                // Zero or negative Duration falls back to the offer's absolute EndDate.
                diff = (SpecialOfferManager.GetInstance().allOffers[offer.OfferId].EndDate - DataManager.GetInstanse().userData.serverTime);
            }

            timerLabel.text = util.Util.convertTimeInSecondsToString(diff);
        }

        base.Show();
    }

    public void init()
    {
        // Cleared first so an earlier result does not carry over. Every path below either assigns
        // offer or sets noOffer back to true.
        noOffer = false;
        // Only the first "pick_dog" entry that is either visible without cooldown or carries the
        // respin hidden value decides the result. Other "pick_dog" entries are passed over.
        foreach (var offerData in SpecialOfferManager.GetInstance().offerDataList)
        {
            if (offerData.OfferType.Equals("pick_dog"))
            {
                //No runtime Offer/ Redeem flow
                if (offerData.IsHidden == 0 && offerData.RepeatCoolDown <= 0)
                {
                    offer = offerData;
                    offer1.gameObject.SetActive(false);
                    // A visible offer with no cooldown uses the second visual; the respin paths
                    // below use the first.
                    offer2.gameObject.SetActive(true);
                    return;
                }

                //Redeem Button
                if (offerData.IsHidden == SpecialOfferManager.HIDDEN_VALUE_FOR_RESPIN_FLOW)
                {
                    // A respin offer still in cooldown blocks the dialog outright instead of
                    // letting later entries be tried.
                    if (offerData.RepeatCoolDown > 0) //Cool down
                    {
                        noOffer = true;
                        return;
                    }
                    offer = offerData;
                    // A positive boughtDate here means the purchase came before the cooldown ran
                    // out. The server is asked to reset it, and the local copy is zeroed at once
                    // without waiting for the reply; request errors are only logged.
                    if (offer.boughtDate > 0) //It means the user bought it pass the cooldown
                    {
                        //Forget about the last buy date
                        HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
                        request.onError += delegate(string errorMessage)
                        {
                            Debug.LogError(errorMessage);
                        };
                        HttpClientManager.getInstance().addOfferForUser(offer.OfferId, SpecialOfferManager.ACTION_RESET_BOUGHT_DATE, request);

                        //Reset boughtDate locally
                        offer.boughtDate = 0;
                    }
                    offer1.gameObject.SetActive(true);
                    offer2.gameObject.SetActive(false);
                    return;
                }
            }
        }

        // Reached when offerDataList has no usable "pick_dog" entry. The offer is shown again only
        // if some bought id maps to a "pick_dog" offer in allOffers; ids missing from allOffers
        // are skipped.
        bool isAlreadyBought = false;
        foreach (var s in SpecialOfferManager.GetInstance().boughtOffers)
        {
            if (SpecialOfferManager.GetInstance().allOffers.ContainsKey(s.ToString()) == false)
            {
                continue;
            }

            if (SpecialOfferManager.GetInstance().allOffers[s.ToString()].OfferType == "pick_dog")
            {
                isAlreadyBought = true;
                break;
            }
        }
        if (isAlreadyBought == false)
        {
            noOffer = true;
            return;
        }

        // Takes the first allOffers entry with the respin hidden value and re-adds it through
        // AddOffer. It then swaps in the matching record from offerDataList when one exists, and
        // otherwise keeps the allOffers record.
        foreach (var s in SpecialOfferManager.GetInstance().allOffers)
        {
            if (s.Value.IsHidden == SpecialOfferManager.HIDDEN_VALUE_FOR_RESPIN_FLOW)
            {
                offer = s.Value;
                SpecialOfferManager.GetInstance().AddOffer(s.Value);
                //get real avaiable offers without the just bought one
                for (int i = 0; i < SpecialOfferManager.GetInstance().offerDataList.Count; i++)
                {
                    if (SpecialOfferManager.GetInstance().offerDataList[i].OfferId.Equals(offer.OfferId))
                    {
                        offer = SpecialOfferManager.GetInstance().offerDataList[i];
                        break;
                    }
                }
                offer1.gameObject.SetActive(true);
                offer2.gameObject.SetActive(false);
                return;
            }
        }
        noOffer = true;
    }

    public void GetNow()
    {
        // With no offer yet, init is retried. The recursive call happens only if init set offer,
        // so it takes the else branch and recursion goes at most one level deep.
        if (offer == null)
        {
            init();
            if (offer != null)
            {
                GetNow();
            }
        }
        else
        {
            string popUpView = "pop_up_bitton_push";
            AnalyticsManager.instance
                .LogEventSpecialOfferPopUpDialog(AnalyticsManager.EVENT_SPECIAL_OFFER_POP_UP
                    , popUpView, offer.OfferId);

            DialogManager.GetInstance().ShowAlmanacDialog(offer);
        }
    }
}
