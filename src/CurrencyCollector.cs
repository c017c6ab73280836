/*
 * Accrues coins for one creature on a repeating timer and pays them out on claim. InitWorkContract
 * supplies the rate, interval and per-creature cap and must run before Init, which registers the
 * collector with CurrencyCollectorFactory and starts the timer. Each tick adds moneyPerTime while
 * the creature is free, limited by its own cap and by the cage cap shared across all collectors
 * the factory holds.
 */
using UnityEngine;
using data;
using DG.Tweening;
using util;
using manager;

public class CurrencyCollector : MonoBehaviour {

    public GlobalData globalData { get; set; }
    public float walletBudget { get; set; }
    public string currencyType { get; set; }

    public float moneyPerTime { get; set; }

    public int workTime { get; set; }

    public float maxClaimCoin { get; set; }

    private Timer collectorTimer;

  

    // Use this for initialization
    void Start()
    {
     
    }
	
    // Update is called once per frame
    void Update () {
		
    }

    public void Init()
    {
        ConnectToFactory();
        InitCurrencyCollector();
    }

    public void ConnectToFactory()
    {
        CurrencyCollectorFactory.instance.AddToFactory(this);
    }

    public void InitCurrencyCollector()
    {
        // Removing the previous timer from scene updates keeps a repeated init from running two
        // timers.
        if (collectorTimer != null)
            GameScene.instance.RemoveUpdateable(collectorTimer);

        // An empty wallet is refilled from globalData.collectedAmount.
        if (walletBudget == 0)
            walletBudget = globalData.collectedAmount;

        UpdateView(walletBudget,globalData.GetUserItemId());

        collectorTimer = new Timer(workTime, true, true);
        collectorTimer.completeTimerHandler += CollectorTimerHandler;
        GameScene.instance.AddUpdateable(collectorTimer);
    }

    public void InitWorkContract(float moneyPerTime, int workTime, float maxClaimCoin)
    {
        this.moneyPerTime = moneyPerTime;
        this.workTime = workTime;
        this.maxClaimCoin = maxClaimCoin;
    }

    private void CollectorTimerHandler()
    {
        if (globalData.IsFreeState())
        {
            // The per-creature cap is checked first: with cap 100, wallet 95 and rate 10, the
            // wallet becomes 100. Otherwise the cage cap applies to the factory total, which
            // includes this wallet: with cap 500, total 495 and rate 10, only 5 is added.
            if (maxClaimCoin >= walletBudget + moneyPerTime)
            {
                if (CurrencyCollectorFactory.instance.cageUpgrade.coinCap > CurrencyCollectorFactory.instance.GetCurrontBudget() + moneyPerTime)
                {
                    walletBudget += moneyPerTime;
                }
                else
                {
                    walletBudget += CurrencyCollectorFactory.instance.cageUpgrade.coinCap - CurrencyCollectorFactory.instance.GetCurrontBudget();
                }
            }
            else
            {
                walletBudget += (maxClaimCoin - walletBudget);
            }
        }
        // The view refreshes on every tick, even when nothing was added.
        UpdateView(walletBudget, globalData.GetUserItemId());
    }

    // Button Handler
    public void ClaimAndBlock()
    {
        ClaimWallet();
        if (collectorTimer != null)
            collectorTimer.pause();
    }

    public void ClaimAndStart()
    {
        ClaimWallet();
        if (collectorTimer != null)
            collectorTimer.start();
    }

    public void ClaimWallet()
    {
        // The cast drops the fraction: a wallet of 12.7 pays 12 and is then zeroed.
        globalData.sendingWalletBudget = (int)walletBudget;

        walletBudget = 0;
        // The stored amount is cleared too, so a later InitCurrencyCollector does not reload the
        // claimed coins.
        globalData.collectedAmount = 0;

        if (globalData is BirdData)
        {
            manager.GoalManager.getInstance().ClaimCoin(globalData.sendingWalletBudget, ((BirdData)globalData).geneId);
            AnalyticsManager.instance.LogEventCreatureCoinCollect((BirdData)globalData,globalData.sendingWalletBudget);
        }

        ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, globalData.sendingWalletBudget);

        manager.SoundManager.getInstance().playSound(manager.SoundManager.getInstance().GetRandomSoundNameByKey(manager.SoundManager.PICK_COINS), GameScene.instance.clickSoundSource,false);
        UpdateView(walletBudget,globalData.GetUserItemId());
    }

    public void UpdateView(float walletBudget,string userItemId)
    {
        if (GameScene.instance != null && GameScene.instance.birdDialogScript != null)
        {
            GameScene.instance.birdDialogScript.InitCoinAmount((int)walletBudget,userItemId);
        }
    }

    private void OnDestroy()
    {
        // Takes the timer out of scene updates so it stops ticking once this object is gone; the
        // GameScene check covers teardown when the scene is already gone.
        if (collectorTimer != null && GameScene.instance != null)
            GameScene.instance.RemoveUpdateable(collectorTimer);
    }
}
