/*
 * Shows the current room's next level and carries out the paid upgrade. Init reads the room from
 * DataManager, looks up the upgrade for level + 1, shows its price and hides the upgrade button
 * when there is none. Upgrade looks that upgrade up again, checks the player's level and funds,
 * takes the price, raises the room's level and refreshes the views that depend on it. Init must
 * run before either button acts, because it sets cageLevelData, which picks diamonds or coins and
 * goes to the room info dialog.
 */
using data;
using manager;
using UnityEngine;
using util;

/// <summary>
/// Offers the current room's next level: its price, the upgrade (paid in the room kind's
/// currency, from the player level it needs) and the room info with every level.
/// </summary>
public class RoomUpgradeDialog : Dialog
{
	public UILabel levelLabel;
	public UILabel priceLabel;
	public UIButton upgradeBtn;
	public UIButton infoBtn;

	public CageLevelData cageLevelData { get; set; }

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public void Init(CageLevelData cageLevelData)
	{
		this.cageLevelData = cageLevelData;
		CageData cage = DataManager.GetInstanse().GetUserCurCage();
		CageUpgrade next = DataManager.GetInstanse().GetCageUpgradeData(cage.level + 1, cage.cageId);
		levelLabel.text = (cage.level + 1).ToString();
		upgradeBtn.gameObject.SetActive(next != null);
		priceLabel.text = next != null ? next.price.ToString() : string.Empty;
		// Clearing before adding keeps repeated Init calls from stacking handlers, so one click
		// runs Upgrade once.
		upgradeBtn.onClick.Clear();
		EventDelegate.Add(upgradeBtn.onClick, Upgrade);
		infoBtn.onClick.Clear();
		EventDelegate.Add(infoBtn.onClick, ShowRoomInfo);
	}

	public void Upgrade()
	{
		UserData userData = DataManager.GetInstanse().userData;
		CageData cage = DataManager.GetInstanse().GetUserCurCage();
		CageUpgrade next = DataManager.GetInstanse().GetCageUpgradeData(cage.level + 1, cage.cageId);
		if (next == null)
		{
			return;
		}
		bool diamonds = cageLevelData.type.Equals(CageLevelData.TYPE_DIAMOND);
		if (next.userLevel > userData.level)
		{
			Util.ShowToastMassage(string.Format(StringsConstants.level_for_upgrade_cage, next.userLevel), Color.white, UtilConstants.TOAST_TIME);
			return;
		}
		// Diamond rooms are paid from feather, the others from coin: a price of 10 against 9
		// feathers shows the out-of-diamonds toast.
		if (next.price > (diamonds ? userData.feather : userData.coin))
		{
			Util.ShowToastMassage(diamonds ? StringsConstants.out_of_diamonds : StringsConstants.out_of_coins, Color.white, UtilConstants.TOAST_TIME);
			return;
		}
		ActionManager.getInstanse().DoAction(diamonds ? ActionManager.Actions.ACTION_ADD_FEATHER : ActionManager.Actions.ACTION_ADD_COIN, -next.price, false);
		cage.level = next.level;
		CurrencyCollectorFactory.instance.InitFactory();
		AnalyticsManager.instance.LogEventUpgradeRoom(cage.index, next.price, cage.level, cageLevelData.type);
		// The server keeps the room's new level with the room's sync.
		GameScene.instance.callSyncCage();
		GameScene.instance.roomMenuDialogScript.InitUpgradeButtonState();
		Hide();
	}

	public void ShowRoomInfo()
	{
		GameScene.instance.cageUpgradeDialog.Init(cageLevelData);
		DialogQueueManager.instance.PrepareDialog(GameScene.instance.cageUpgradeDialog, MODE_TYPE_FORCE_SHOW);
	}
}
