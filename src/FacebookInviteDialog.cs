/*
 * Dialog that shows either a connect-to-Facebook view or an invite view with event progress. Start
 * calls InitView, which sets the texts, wires the close button and shows the connect view if the
 * player is not logged in. Update polls FB.IsLoggedIn every frame. The first time login is seen,
 * it builds the invite view, so a login started from the connect button swaps the view without a
 * callback.
 */
using UnityEngine;
using util;

public class FacebookInviteDialog : Dialog {

	public UILabel title;
	public UIButton fbButtonConnect;
	public UILabel fbButtonConnectLabel;

	public UIButton fbButtonInvite;
	public UILabel fbButtonInviteLabel;

	public UILabel connectToFbLabel;
	public UISprite connectToFbBg;

	public UIButton closeButton;
	public FacebookEventProgress eventProgress;
	/// <summary>
	/// Set once the invite view has been built and never reset, so the invite handler and progress
	/// are set up only once per dialog instance.
	/// </summary>
	private bool initedFBInviteVeiw=false;

	void Start () {
		InitView();
	}

	public void InitView(){
		fbButtonInviteLabel.text = StringsConstants.inviteFBFriends;
		title.text = StringsConstants.fbInviteTitle;

		// Each run of InitView adds Hide to the close button again.
		EventDelegate.Add(closeButton.onClick, Hide);

		if(!Facebook.Unity.FB.IsLoggedIn){
			InitConnectView();
		}
	}

	public void InitInviteView(){
		eventProgress.gameObject.SetActive(true);
		connectToFbBg.gameObject.SetActive(false);
		fbButtonConnect.gameObject.SetActive(false);
		fbButtonConnectLabel.gameObject.SetActive(false);

		fbButtonInvite.gameObject.SetActive(true);
		fbButtonInviteLabel.gameObject.SetActive(true);
		EventDelegate.Add (fbButtonInvite.onClick, FacebookInvite);

		fbButtonInviteLabel.text = StringsConstants.inviteFBFriends;

		// Progress settings for the invite event are looked up in the user's config by the invite
		// event's name constant and handed to the progress widget.
		ProgressiveEventsData progressiveEventsData = DataManager.GetInstanse().userData.configData.progressiveEvents [AllEventsProgressManager.EVENT_NAME_FB_INVITE];
		eventProgress.InitProgressByData(progressiveEventsData);
	}

	public void InitConnectView(){
		eventProgress.gameObject.SetActive(false);
		connectToFbBg.gameObject.SetActive(true);
		fbButtonConnect.gameObject.SetActive(true);
		fbButtonConnectLabel.gameObject.SetActive(true);

		fbButtonInvite.gameObject.SetActive(false);
		fbButtonInviteLabel.gameObject.SetActive(false);

		fbButtonConnectLabel.text = StringsConstants.connect;
		connectToFbLabel.text = StringsConstants.connectToFacebook;

		// FacebookConnect only starts the login; the switch to the invite view happens later in
		// Update once FB.IsLoggedIn turns true.
		EventDelegate.Add (fbButtonConnect.onClick, FacebookConnect);
	}

	// Update is called once per frame
	void Update () {
		base.Update();
		if(Facebook.Unity.FB.IsLoggedIn && !initedFBInviteVeiw){
		  initedFBInviteVeiw = true;
		  InitInviteView();
		}
	}

	public override void InitDialogMode() {
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
		dialogModes.Add(MODE_TYPE_FORCE_SHOW);
	}

	public override void Show() {
		base.Show();
	}

	public void FacebookInvite(){
		manager.FacebookManager.GetInstance().FacebookInvaite ();
	}

	public void FacebookConnect(){
		manager.FacebookManager.GetInstance().FacebookLogin ();
	}

	public override void Hide() {
		base.Hide();
	}

}
