/*
 * Sells one dog for feathers for a limited time. InitData stores the dog and registers a repeating
 * timer with GameScene; the timer counts sellEndDate down and mirrors it on the left-side new-dog
 * button. Show opens only once a dog is set, and it builds a card for that dog. Buying, or the
 * countdown reaching zero, turns the left button off.
 */
using data;
using manager;
using UnityEngine;
using util;

public class NewDogDialog : Dialog
{
    public UILabel title;
    public UILabel timer;
    public UILabel timerText;
    public UILabel priceText;
    public UITable priceTable;
    public GameObject container;
    public UIButton buyBtn;
    public UILabel buyBtnText;
    public UIButton closeBtn;
    private Timer dogSelltimer;
    public GameObject prefab;
    private GameObject dogCard;

    public ShopBirdData dogData { get; set; }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public override void Show()
    {
        // Without a prior InitData call the dialog stays closed.
        if (dogData != null)
        {
            base.Show();
            gameScene = GameScene.instance;
            EventDelegate.Add(closeBtn.onClick, () =>
            {
                Hide();
            });
            EventDelegate.Add(buyBtn.onClick, BuyNewDog);
            title.text = StringsConstants.newDog_dialog_title;
            buyBtnText.text = StringsConstants.buy_now;
            priceText.text = dogData.BuyPriceFeather.ToString();
            priceTable.Reposition();

            // Each Show replaces the card child under container.
            if (dogCard != null)
            {
                Destroy(dogCard);
            }
            // The card's PackRewardItem is filled from the card looked up by cardId and switched
            // from the simple reward layout to the new-dog layout.
            dogCard = NGUITools.AddChild(container, prefab);
            Transform packReward = dogCard.GetComponent<Transform>();
            PackRewardItem dogCont = packReward.GetComponent<PackRewardItem>();
            dogCont.HideSimpleRewardContainer();
            CardData card = ShopDataManager.GetInstance().GetCardById(dogData.cardId);
            dogCont.Init(card);
            dogCont.ShowNewDogCardContainer();
        }
    }

    public override void InitDialogMode()
    {
        dialogModes.Add(MODE_TYPE_FORCE_SHOW);
    }

    public void InitData(ShopBirdData dogData)
    {
        this.dogData = dogData;
        dogSelltimer = new Timer(1.0f, true, true);
        dogSelltimer.completeTimerHandler += DogSelltimerComplete;
        GameScene.instance.AddUpdateable(dogSelltimer);
    }

    private void DogSelltimerComplete()
    {
        // The label shows the value before the decrement. Starting from 3 it shows 3, 2 and 1, and
        // the tick that drops the value to 0 also hides the button and removes this timer.
        timer.text = Util.convertTimeInSecondsToString(dogData.sellEndDate);
        GameScene.instance.newDogBtn.GetComponent<NewDogIconScript>().timer.text = timer.text;
        dogData.sellEndDate--;
        if (dogData.sellEndDate <= 0)
        {
            GameScene.instance.LeftButtonsUpdateState(GameScene.LeftButtons.NewDog, false);
            GameScene.instance.RemoveUpdateable(dogSelltimer);
            GameScene.instance.RepositionTables();
        }
    }

    public void BuyNewDog()
    {
        if (DataManager.GetInstanse().userData.feather >= dogData.BuyPriceFeather)
        {
            RewardManager.GetInstance().AddCreature(dogData.birdId);
            ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_FEATHER, -dogData.BuyPriceFeather);
            // Zeroing sellEndDate lets the next timer tick end the countdown and remove the timer,
            // because the value then drops below zero.
            dogData.sellEndDate = 0;
            GameScene.instance.LeftButtonsUpdateState(GameScene.LeftButtons.NewDog, false);
            Hide();
        }
        else
        {
            // Too few feathers closes the dialog and opens the shop's diamond category instead.
            Hide();
            DialogManager.GetInstance().OpenShopDiamondCategory();
        }
        GameScene.instance.RepositionTables();
    }
}
