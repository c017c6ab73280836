/*
 * Drives one elixir slot in a UI list. Init fills in the slot's name, its group-based sprites and
 * its color, then reads how many of that elixir the player owns from the user data list and picks
 * an enabled or a disabled look from that count. A click on the button runs OnElixirChange, which
 * reads the attached UIToggle and sets the checked highlight and selectedElixirId, using -1 for
 * "nothing selected". SetSpecialElixirImage swaps the normal background for a dedicated sprite for
 * three fixed ids, and Start caches GameScene.instance.
 */
using UnityEngine;
using data;
using manager;
using util;

public class ElixirPrefabScript : MonoBehaviour {

	public UISprite bg;
	public UISprite bgDisabled;
	public UISprite bgChecked;
	public UISprite bgCount;
	public UISprite bgLock;
	public UILabel count;
	private GameScene gameScene;
	private bool isChecked = false;
	private bool isDisabled = false;
	public GameObject container; 
	public GameObject defaultElixirPosition;
	public GameObject upElixirPosition;
	public UISprite elixirColor;
	public UISprite elixirColorDisabled;
	public UISprite elixirFg;
	public UIButton elixirBtn;
	public UILabel elixirName;
	public UISprite specialElixirImage;
	public UISprite shadow;

	/// <summary>
	/// -1 means no elixir is selected; both OnElixirChange and SelectElixir fall back to -1 when
	/// the slot is unchecked or disabled.
	/// </summary>
	private int selectedElixirId = -1;

	private float delay = 0.03f;
	private float speed = 0.5f;

	/// <summary>
	/// Prefix joined with the elixir id in SetSpecialElixirImage, so id 9 gives the sprite name
	/// "specialElixir-9".
	/// </summary>
	private static readonly string specialElixirName = "specialElixir-";
	/// <summary>
	/// These three ids are the only ones SetSpecialElixirImage gives a dedicated image.
	/// </summary>
	private int lightningId = 20;
	private int fireId = 10;
	private int frozenId = 9;

	public ElixirData elixirData { get; set; }
	public ElixirData elixirLockedData { get; set; }

	// Use this for initialization
	void Start () {
		if (gameScene == null) {
			gameScene = GameScene.instance;
		}
	}

	// Update is called once per frame
	void Update () {
	}
	

	/// <summary>
	/// Must run before clicks matter, because it sets elixirData, which OnElixirChange reads, and
	/// it registers the click handler. Each call adds one more delegate to onClick, so calling Init
	/// twice on one slot makes a click run OnElixirChange twice.
	/// </summary>
	public void Init (ElixirData elixirData) {
		// Replaces whatever button was assigned in the inspector with the UIButton on this same
		// object.
		elixirBtn = gameObject.GetComponent<UIButton>();
		bgChecked.gameObject.SetActive(false);
		this.elixirData = elixirData;
		elixirName.text = Util.GetElixirNameById(elixirData.id);
		// Each sprite name is a shared prefix plus groupId, so every elixir in one group shares
		// its background, color, shadow and foreground art.
		elixirBtn.normalSprite = StringsConstants.elixir_bg_name + elixirData.groupId;
		elixirColor.spriteName = StringsConstants.elixir_color_name + elixirData.groupId;
		shadow.spriteName = StringsConstants.elixir_shadow_name + elixirData.groupId;
		elixirFg.spriteName = StringsConstants.elixir_fg_name + elixirData.groupId;
		Color c = Util.GetElixirColor(elixirData.id);
		elixirColor.color = c;
		elixirColorDisabled.color = c;

		// GetElixirCount returns 0 for an id missing from the user list as well as for an owned
		// count of zero. A negative value can only come from a stored entry, and that branch shows
		// "0" instead of the negative number.
		if (GetElixirCount(elixirData.id) < 0) { //locked
			isDisabled = true;
			bgDisabled.spriteName = "disabled_elixir" + elixirData.id;
			bgDisabled.gameObject.SetActive(true);
			bg.gameObject.SetActive(false);
			bgLock.gameObject.SetActive(false);
			count.text = "0";
		} else if (GetElixirCount(elixirData.id) == 0) { //buy
			isDisabled = true;
			bgDisabled.spriteName = "disabled_elixir" + elixirData.id;
			bgDisabled.gameObject.SetActive(true);
			bg.gameObject.SetActive(false);
			bgLock.gameObject.SetActive(false);
			count.text = GetElixirCount(elixirData.id).ToString();
		} else {
			isDisabled = false;
			count.text = GetElixirCount(elixirData.id).ToString();
			bgDisabled.gameObject.SetActive(false);
			bgLock.gameObject.SetActive(false);
			bg.gameObject.SetActive(true);
			// Only this enabled branch switches bgCount on; the two disabled branches leave it in
			// whatever state it already had.
			bgCount.gameObject.SetActive(true);

		}
		
		//to handle elixirs skill change state
		EventDelegate.Add (elixirBtn.onClick, delegate () {
			OnElixirChange();
		});
	}

	/// <summary>
	/// For the three special ids, hides bg and shows the dedicated sprite; for any other id, turns
	/// bg back on. Called after Init on a disabled, non-special slot, this re-shows the bg that
	/// Init had hidden.
	/// </summary>
	public void SetSpecialElixirImage(ElixirData elixirData) {
		if (elixirData.id == frozenId || elixirData.id == lightningId || elixirData.id == fireId) {
			bg.gameObject.SetActive(false);
			specialElixirImage.gameObject.SetActive(true);
			specialElixirImage.spriteName = ElixirPrefabScript.specialElixirName + elixirData.id.ToString();
		} else {
			bg.gameObject.SetActive(true);
			specialElixirImage.gameObject.SetActive(false);
		}
	}

	// on end animation
	public void OnAnimFinished() {
		// Plays the container's position tween backwards, which returns it to where the forward
		// tween started.
		container.GetComponent<TweenPosition>().PlayReverse();
	}

	/// <summary>
	/// Linear scan of the user's elixir list where the first matching id wins and a missing id
	/// yields 0. Init can call this up to three times for one slot.
	/// </summary>
	public int GetElixirCount(int elixirId){
		int count = 0;
		for(int i=0; i < DataManager.GetInstanse().userData.elixirDataList.Count; i++){
			if(DataManager.GetInstanse().userData.elixirDataList[i].id == elixirId){
				count = DataManager.GetInstanse().userData.elixirDataList[i].count;
				break;
			}
		}
		return count;
	}

	/// <summary>
	/// For an enabled slot this flips isChecked but only ever shows bgChecked and never hides it;
	/// for a disabled slot it only clears selectedElixirId.
	/// </summary>
	public void SelectElixir() {
		if (isDisabled == false) {
			
			if(isChecked == false)
			{
				isChecked = true;
				bgChecked.gameObject.SetActive(true);
			}
			else{
				isChecked = false;
			}
				

		} else {
			selectedElixirId = -1;
		}
	}

	/// <summary>
	/// Follows the UIToggle value rather than isChecked. A disabled slot that is toggled on still
	/// shows no highlight and selects nothing.
	/// </summary>
	public void OnElixirChange() {
		if (GetComponent<UIToggle>().value) {
			if (isDisabled == true) {
				bgChecked.gameObject.SetActive(false);
				selectedElixirId = -1;
			} else {
				bgChecked.gameObject.SetActive(true);
				selectedElixirId = elixirData.id;
			}
		} else {
			bgChecked.gameObject.SetActive(false);
			selectedElixirId = -1;
		}
	}
}
