/*
 * Runs a shop purchase dialog for one bird. InitBirdBuy fills the labels from the shop item, seeds
 * a random name for the current gender and wires the buy button. The switch buttons wired in Show
 * cycle the name, sex and behaviour, each wrapping around at either end. Buying checks the nest
 * and the token count, then sends the chosen name, gender and behaviour key to the server and adds
 * the returned bird. Gender is kept in a static field, so it is shared by every instance and
 * carries over between openings.
 */
using UnityEngine;
using System.Collections;
using data;
using System.Collections.Generic;
using manager;
using util;

public class BirdBuyDialog : Dialog
{
	public UILabel birdName;
	public UILabel birdPrice;
	public UILabel sellExp;

	public UILabel sellPrice;
	public UILabel inputValue;
	public UILabel sexValue;
	public UILabel behaviorValue;
	public UILabel paternValue;
	public UISprite priceImage;

	public UITexture birdImage;

	public UIButton cancelBtn;
	public UIButton buyBtn;
	public UIButton refreshBtn;
	public UIButton switchNameLeft;
	public UIButton switchNameRight;
	public UIButton switchSexLeft;
	public UIButton switchSexRight;
	public UIButton switchBehaviorLeft;
	public UIButton switchBehaviorRight;
	public UIButton switchPaternLeft;
	public UIButton switchPaternRight;
	public UIButton maleBtn;
	public UIButton femaleBtn;

	public UISprite maleToggleSprite;
	public UISprite femaleToggleSprite;

	private FlingerItemData flingerItemData;
	public UIPanel mainPanel;

	public UILabel tail;
	public UILabel tall;
	public UILabel longTxt;
	public UILabel mouth;
	public UILabel ears;
	public UILabel eyes;
	public UILabel nose;
	public UILabel curvytail;
	public UILabel hairy;
	public UILabel pattern;

	/// <summary>
	/// Gender codes sent to the server as-is: 0 for female and 1 for male.
	/// </summary>
	private static readonly int FEMALE = 0;
	private static readonly int MALE = FEMALE + 1; 
	private static readonly string COIN_IMG = "coin";
	private static readonly string FEATHER_IMG = "feather";

	/// <summary>
	/// Static, so the gender chosen in one opening is still set the next time the dialog is
	/// initialised.
	/// </summary>
	private static int currentGender = MALE;

	private string tempName;
	private int arrIndex;

	public UISprite genderBg;

	private string sexTempName;
	private int sexArrIndex;
	private string BehaviorTempName;
	private int BehaviorArrIndex;
	public bool isFirstTime = true;
	public int behaviorValueNum = 1;

	public override void Show () {
		base.Show ();

		// Resets the behaviour value sent on purchase to key 1. BehaviorArrIndex is not reset
		// here, so the next switch press starts from wherever the index was left.
		behaviorValueNum = 1;

		EventDelegate.Add (cancelBtn.onClick, Hide);
		EventDelegate.Add (refreshBtn.onClick, OnRefresh);

		EventDelegate.Add (switchNameLeft.onClick, () => {
			NameLeftSwitch();
		});

		EventDelegate.Add (switchNameRight.onClick, () => {
			NameRightSwitch();
		});

		EventDelegate.Add (switchSexLeft.onClick, () => {
			NameSexSwitchLeft();
		});

		EventDelegate.Add (switchSexRight.onClick, () => {
			NameSexSwitchRight();
		});

		EventDelegate.Add (switchBehaviorLeft.onClick, () => {
			BehaviorLeftSwitch();
		});

		EventDelegate.Add (switchBehaviorRight.onClick, () => {
			BehaviorRightSwitch();
		});
	}

	public override void InitDialogMode()
	{
		dialogModes.Add (MODE_TYPE_SUB_DIALOG);
	}

	/// <summary>
	/// Steps the behaviour key down, wrapping to behaviours.Count. Keys run from 1 to Count, not
	/// from 0. With Count 4, index 1 goes to 4 and index 3 goes to 2.
	/// </summary>
	public void BehaviorLeftSwitch() {
		if (BehaviorArrIndex > 1) {
			BehaviorArrIndex -- ;
			BehaviorTempName = ShopDataManager.GetInstance().behaviours[BehaviorArrIndex];
			behaviorValue.text = BehaviorTempName;
			behaviorValueNum = BehaviorArrIndex;
		} else {
			BehaviorArrIndex = ShopDataManager.GetInstance().behaviours.Count;
			BehaviorTempName = ShopDataManager.GetInstance().behaviours[BehaviorArrIndex];
			behaviorValue.text = BehaviorTempName;
			behaviorValueNum = BehaviorArrIndex;
		}
	}

	/// <summary>
	/// Steps the behaviour key up, wrapping from Count back to 1. With Count 4, index 4 goes to 1.
	/// The chosen key is copied into behaviorValueNum, which BirdBuy sends.
	/// </summary>
	public void BehaviorRightSwitch() {
		if (BehaviorArrIndex < ShopDataManager.GetInstance().behaviours.Count) {
			BehaviorArrIndex ++ ;
			BehaviorTempName = ShopDataManager.GetInstance().behaviours[BehaviorArrIndex];
			behaviorValue.text = BehaviorTempName;
			behaviorValueNum = BehaviorArrIndex;
		} else {
			BehaviorArrIndex = 1;
			BehaviorTempName = ShopDataManager.GetInstance().behaviours[BehaviorArrIndex];
			behaviorValue.text = BehaviorTempName;
			behaviorValueNum = BehaviorArrIndex;
		
		}
	}

	/// <summary>
	/// Cycles backwards through PARROT_NAMES, wrapping from index 0 to the last entry. The label it
	/// writes is the name BirdBuy reads.
	/// </summary>
	public void NameLeftSwitch() {
		
		if (arrIndex > 0) {
			arrIndex -- ;
			tempName = UtilConstants.PARROT_NAMES[arrIndex];
			inputValue.text = tempName;
		} else {
			arrIndex = UtilConstants.PARROT_NAMES.Length - 1;
			tempName = UtilConstants.PARROT_NAMES[arrIndex];
			inputValue.text = tempName;
		}
	}

	public void NameRightSwitch() {
		
		if (arrIndex < UtilConstants.PARROT_NAMES.Length - 1) {
			arrIndex ++ ;
			tempName = UtilConstants.PARROT_NAMES[arrIndex];
			inputValue.text = tempName;
		} else {
			arrIndex = 0;
			tempName = UtilConstants.PARROT_NAMES[arrIndex];
			inputValue.text = tempName;
		}

	}

	/// <summary>
	/// Cycles backwards through UtilConstants.SEX with wraparound. ChangeGenderBg then sets the
	/// gender that is sent on purchase.
	/// </summary>
	public void NameSexSwitchLeft() {

		if (sexArrIndex > 0) {
			sexArrIndex -- ;
			sexTempName = UtilConstants.SEX[sexArrIndex];
			sexValue.text = sexTempName;
			ChangeGenderBg(sexTempName);
		} else {
			sexArrIndex = UtilConstants.SEX.Length - 1;
			sexTempName = UtilConstants.SEX[sexArrIndex];
			sexValue.text = sexTempName;
			ChangeGenderBg(sexTempName);
		}
	}

	public void NameSexSwitchRight() {

		if (sexArrIndex < UtilConstants.SEX.Length - 1) {
			sexArrIndex ++ ;
			sexTempName = UtilConstants.SEX[sexArrIndex];
			sexValue.text = sexTempName;
			ChangeGenderBg(sexTempName);
		} else {
			sexArrIndex = 0;
			sexTempName = UtilConstants.SEX[sexArrIndex];
			sexValue.text = sexTempName;
			ChangeGenderBg(sexTempName);
		}

	}
	/// <summary>
	/// The match is a case-sensitive substring test for "Male". Any label without it selects the
	/// female background and code.
	/// </summary>
	public void ChangeGenderBg(string gender){

		if(gender.Contains("Male")){
			genderBg.spriteName = "male_bg";
			currentGender = BirdBuyDialog.MALE;
		}else {
			genderBg.spriteName = "female_bg";
			currentGender = BirdBuyDialog.FEMALE;
		}
	}

	public void InitBirdBuy (FlingerItemData flingerItemData, Texture image) {
		
		this.flingerItemData = flingerItemData;
		// gameScene must be set here before Hide can run, because Hide and the purchase callbacks
		// use it.
		gameScene = GameScene.instance;

		ShopBirdData itmDataBird = (ShopBirdData)flingerItemData;

		// This name is drawn for the gender before any flip below. SetBirdName then overwrites the
		// label with the item title.
		string name = GetRandomName ();
	
		birdName.text = name;

		sellExp.text = itmDataBird.SellExp.ToString();
		sellPrice.text = itmDataBird.SellPriceCoins.ToString();

		birdImage.mainTexture = image;

		int count = 0;
		if(DataManager.GetInstanse().userData.GetUserTokenById(itmDataBird.TokenId)!=null)
		{
				count = DataManager.GetInstanse().userData.GetUserTokenById(itmDataBird.TokenId).count;
		}

		// The token count is captured once at init, so the buy check compares against this
		// snapshot rather than the count at click time.
		int userToken = count;
		
		// Clearing first means each init leaves exactly one purchase handler, bound to the current
		// item.
		buyBtn.onClick.Clear ();

		EventDelegate.Add (buyBtn.onClick, () => {
			
			if(userToken >= (int)itmDataBird.BoneCount)
				{
				BirdBuy(itmDataBird);
			}
			else{
				DialogManager.GetInstance().ShowBuyFeatherDialog();
				Util.ShowToastMassage(StringsConstants.out_of_tokens, Color.white, UtilConstants.TOAST_TIME);
			}
		
		});

		SetMoney (itmDataBird);
		SetBirdName (itmDataBird.Title);
		
		// On any call after the first, the stored gender is toggled and the background and sex
		// label are updated to match. The name seeded by SetNameRandom then fits the new gender.
		if(!isFirstTime) {
			if( currentGender != BirdBuyDialog.FEMALE) {
				currentGender = BirdBuyDialog.FEMALE;
				genderBg.spriteName = "female_bg";
			} else {
				currentGender = BirdBuyDialog.MALE;
				genderBg.spriteName = "male_bg";
			}

			SetCurrentGender();

		}

		SetNameRandom ();
	}

	/// <summary>
	/// Buys only when the nest check passes; otherwise it shows a toast. The dialog hides and a
	/// loading screen shows before the request is sent.
	/// </summary>
	public void BirdBuy(ShopBirdData shopBirdData) {
		
		if (QuestsBreedManager.GetInstance().nest.CheckBucketFullness()) {
			
			// Gender, name and behaviour sent to the server are the ones chosen in the dialog.
			int genderRand = currentGender;
			string name = inputValue.text;
			Hide();
			DialogManager.GetInstance().ShowLoadingScreen();
			
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += delegate(object response) {

				// The response is handled on the main thread because it builds Unity objects. The
				// bird is read from the "parrot" entry of the response dictionary.
				gameScene.RunOnMainThread(()=>{
					IDictionary obj = (IDictionary)response;
					BirdData birdData = new BirdData((IDictionary)obj["parrot"]);
					
					gameScene.AddBirdByDataWithResourceDownload( birdData, QuestsBreedManager.GetInstance().nest.BirdFromShopDownloadSuccess, false);
				});
			};
			
			// Behaviour is the key selected with the behaviour switches; it starts at 1.
			int behaviour = behaviorValueNum;

			// The user id is parsed from a string, so a non-numeric id throws before the request
			// is sent. The bird is placed in the user's first cage.
			HttpClientManager.getInstance().BuyBirdAsync(int.Parse(DataManager.GetInstanse().userData.id), shopBirdData.birdId, name, genderRand, BirdData.egg, behaviour, Global.sizeString,Global.animQualityString,	  			                                   0, 0, DataManager.GetInstanse().userData.cages[0].userCageId,requestObject);
		}
		else {
			Util.ShowToastMassage(StringsConstants.nursery_is_occupied , Color.white, UtilConstants.TOAST_TIME);
		}
	}
	
	/// <summary>
	/// Closes the loading screen, this dialog and the shop dialog together, in that order.
	/// </summary>
	public void BirdDownloadSuccess (BirdData birdData) {

		DialogManager.GetInstance().HideLoadingScreen();
		
		Hide ();

		gameScene.ShopDialogScript.Hide();

	}

	void Start () {}

	public void SetNameRandom () {

		string name = GetRandomName ();

		inputValue.text = name;
	}

	/// <summary>
	/// Shows owned tokens over the required count. With 3 tokens and a BoneCount of 5 the label
	/// reads "3/5". A missing token entry counts as 0.
	/// </summary>
	public void SetMoney (ShopBirdData shopBirdData) {

		int count = 0;
		if(DataManager.GetInstanse().userData.GetUserTokenById(shopBirdData.TokenId)!=null)
		{
			count = DataManager.GetInstanse().userData.GetUserTokenById(shopBirdData.TokenId).count;
		}
		
		birdPrice.text = string.Empty + count + "/" + shopBirdData.BoneCount;
	}
	
	public void SetBirdName (string name) {
		birdName.text = name;
	}

	/// <summary>
	/// Returns null only when currentGender is neither code. The code paths shown here set only 0
	/// or 1.
	/// </summary>
	public string GetRandomName () {

		string name = null;

		if (currentGender == MALE) {
			name = LocalizationManager.instance.GetDogMaleName();
		} else if(currentGender == FEMALE) {
			name = LocalizationManager.instance.GetDogFemaleName();
		}	

		return name;
	}


	/// <summary>
	/// Sets the gender, draws a fresh name for it and updates the sex label. onFemaleChange does
	/// the same for female.
	/// </summary>
	public void onMaleChange () {
		
		currentGender = MALE;
		
		SetNameRandom ();

		CheckMaleButton ();
	}

	public void onFemaleChange () {
		
		currentGender = FEMALE;
		
		SetNameRandom ();
		
		CheckFeMaleButton ();
	}
	
	public void OnRefresh () {
		
		SetNameRandom ();
	}

	public int GetCurrentGender () {
		return currentGender;
	}

	/// <summary>
	/// Brings the sex label back in line with the stored gender after it has been changed directly.
	/// </summary>
	public void SetCurrentGender () {
		
		if(currentGender == MALE) {
			CheckMaleButton ();
		}
		
		if(currentGender == FEMALE) {
			CheckFeMaleButton ();
		}
	}

	public void CheckMaleButton () {

		sexValue.text = StringsConstants.male;
	}

	public void CheckFeMaleButton () {
		
		sexValue.text = StringsConstants.female;
	}

	/// <summary>
	/// Shop touches are re-enabled before the base hide runs. This needs gameScene from
	/// InitBirdBuy, or it throws.
	/// </summary>
	public override void Hide ()
	{
		gameScene.ShopDialogScript.EnableShopTouches();
		base.Hide ();
	}
}
