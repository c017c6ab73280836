/*
 * Keeps one shared registry of coin collectors and turns their wallets into the room's coin total.
 * Collectors join through AddToFactory and leave through DeleteDromCurrencyCollector or
 * ClearCurrencyCollectorList. About once a second, Update calls CalculateAllCagesBudget, which
 * accrues coins into every cage's stored bird data and fills budgetPerCage. Every frame the room
 * menu label is rewritten as the current total over the cage cap. InitFactory must run first,
 * since it loads cageUpgrade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using util;
using System;
using data;
using manager;

public class CurrencyCollectorFactory : MonoBehaviour {

    public static CurrencyCollectorFactory instance;

    public int budget { get; set; }
    public string currencyType { get; set; }

    public CageUpgrade cageUpgrade { get; set; }

    private List<CurrencyCollector> currencyCollectorList = new List<CurrencyCollector>();

    float curTime = 0;
    public Dictionary<int, float> budgetPerCage = new Dictionary<int, float>();
    void Awake()
    {
        // A second instance destroys only this component and leaves the first as the shared one;
        // ClearInstance lets a new one take over.
        if (instance == null)
            instance = this;
        else Destroy(this);
    }

    public static void ClearInstance()
    {
        instance = null;        
    }

    // Use this for initialization
    void Start()
    {

    }

    public void InitFactory() {
        InitCageLevelData();
		string captionLabel = GetCurrontBudget() +" / "+ Util.KiloFormat(cageUpgrade.coinCap);
        if (GameScene.instance.roomMenuDialogScript != null)
            GameScene.instance.roomMenuDialogScript.InitCollectorValue(captionLabel);
    }

    public void InitCageLevelData()
    {
        cageUpgrade = DataManager.GetInstanse().GetCageUpgradeData(DataManager.GetInstanse().GetUserCurCage().level,DataManager.GetInstanse().GetUserCurCage().cageId);
    }

    // Update is called once per frame
    void Update()
    {
        // curTime counts seconds between recalculations, so the first run comes after about one
        // second rather than on the first frame.
        if (curTime >= 1)
        {
            curTime = 0;
            CalculateAllCagesBudget();
        }
        curTime += Time.deltaTime;

        if (cageUpgrade != null && GameScene.instance.roomMenuDialogScript != null)
        {
            string captionLabel = GetCurrontBudget() + " / " + Util.KiloFormat(cageUpgrade.coinCap);
            GameScene.instance.roomMenuDialogScript.InitCollectorValue(captionLabel);
        }
    }

    public void AddToFactory(CurrencyCollector currencyCollector)
    {
        if (!currencyCollectorList.Contains(currencyCollector))
        {
            currencyCollectorList.Add(currencyCollector);
        }
    }

    public void DeleteDromCurrencyCollector(string userBirdId)
    {
        for (int i = 0; i < currencyCollectorList.Count; i++)
        {
            // Only the first collector with that bird id is removed; break ends the loop right
            // after Remove shifts the list.
            if (currencyCollectorList[i].globalData is BirdData && ((BirdData)currencyCollectorList[i].globalData).userBirdId.Equals(userBirdId))
            {
                currencyCollectorList.Remove(currencyCollectorList[i]);
                break;
            }
        }
    }

    public void ClaimBudget()
    {
        try
        {
            for (int i = 0; i < currencyCollectorList.Count; i++)
            {
                // Each wallet adds its integer part, and only that part is subtracted below, so
                // 12.7 adds 12 and leaves 0.7 in the wallet.
                budget += (int)currencyCollectorList[i].walletBudget;
                if (currencyCollectorList[i].globalData is BirdData)
                {
                    // The stored amount is cleared both on the collector's data and on the bird
                    // found by id in the full list.
                    currencyCollectorList[i].globalData.collectedAmount = 0;

                    BirdData birdData = DataManager.GetInstanse().GetDogDataByUserBirdIdFromAllList(((BirdData)currencyCollectorList[i].globalData).userBirdId);
                    birdData.collectedAmount = 0;

                    manager.GoalManager.getInstance().ClaimCoin((int)currencyCollectorList[i].walletBudget , ((BirdData)currencyCollectorList[i].globalData).geneId);
                }
                currencyCollectorList[i].walletBudget = currencyCollectorList[i].walletBudget - (int)currencyCollectorList[i].walletBudget;
            }

            // The current cage's entry is zeroed here; the next CalculateAllCagesBudget rebuilds
            // it from bird data.
            budgetPerCage[DataManager.GetInstanse().GetUserCurCage().index] = 0;
            manager.SoundManager.getInstance().playSound(manager.SoundManager.getInstance().GetRandomSoundNameByKey(manager.SoundManager.PICK_COINS), GameScene.instance.clickSoundSource,false);

            ActionManager.getInstanse().DoAction(ActionManager.Actions.ACTION_ADD_COIN, budget, false);

            AnalyticsManager.instance.LogEventRoomCoinClaim(DataManager.GetInstanse().GetUserCurCage().index, budget);

            budget = 0;

            string captionLabel = budget + " / " + Util.KiloFormat(cageUpgrade.coinCap);
            GameScene.instance.roomMenuDialogScript.InitCollectorValue(captionLabel);
        }
        catch(Exception e)
        {
            manager.HttpClientManager.getInstance().SendLog(e);
            Debug.LogError(e);
        }

    }

    /// <summary>
    /// Truncates each wallet before summing: wallets of 2.6 and 3.6 give 5, not 6.
    /// </summary>
    public int GetCurrontBudget()
    {
        int budget = 0;
        for (int i = 0; i < currencyCollectorList.Count; i++)
        {
            budget += (int)currencyCollectorList[i].walletBudget;
        }

        return budget;
    }

    public void ClearCurrencyCollectorList()
    {
        currencyCollectorList.Clear();
    }

    public void CalculateAllCagesBudget()
    {
        UserData userData = DataManager.GetInstanse().userData;
        // The dictionary is rebuilt from scratch on each call; a duplicate cage index keeps its
        // first budget.
        budgetPerCage.Clear();
        for (int i = 0; i < userData.cages.Count; i++)
        {
            float budget = 0;

            IList<BirdData> birds = userData.cages[i].birdDataList;
            CageUpgrade cageUpgrade = DataManager.GetInstanse().GetCageUpgradeData(userData.cages[i].level,userData.cages[i].cageId);

            for (int j = 0; j < birds.Count; j++)
            {
                BirdData birdData = birds[j];
                // Only free birds accrue, by their level's claim coin, clamped to the level's
                // maximum; the result is written into the bird data, so it grows on every call.
                // Birds that are not free still count their stored amount.
                if (birdData.IsFreeState())
                {
                    PetLevelData petLevelData = (((IDictionary)userData.configData.petLevelProperties[birdData.economyType])[birdData.level] as PetLevelData);
                    birdData.collectedAmount += petLevelData.GetClaimCoin(birdData.rarityID, birdData.level);
                    if (birdData.collectedAmount >= petLevelData.GetMaxClaimCoin(birdData.rarityID, birdData.level))
                    {
                        birdData.collectedAmount = petLevelData.GetMaxClaimCoin(birdData.rarityID, birdData.level);
                    }
                }

                budget += birdData.collectedAmount;
            }



            // The cage total is capped at coinCap when upgrade data exists and is left uncapped
            // when it does not.
            if (cageUpgrade != null && budget >= cageUpgrade.coinCap)
                budget = cageUpgrade.coinCap;

            if (!budgetPerCage.ContainsKey(userData.cages[i].index))
                budgetPerCage.Add(userData.cages[i].index,budget);
        }
    }
}
