using System.Collections;
using manager;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The first scene's script, on its main camera: shows the loading screen, loads the texts, signs
/// the player in (a new player is asked age and gender first, by the age dialog) and opens the
/// game scene.
/// </summary>
[RequireComponent(typeof(DialogQueueManager))]
[RequireComponent(typeof(Camera))]
public class LoadingScene : MonoBehaviour
{
	public AlertDialog alertDialogScript;

	public AgeDialog ageDialog;

	public Loading loadingScreen;

	private void Awake()
	{
		// The scene keeps its dialogs closed until they are shown.
		foreach (Dialog dialog in GetComponentsInChildren<Dialog>(true))
		{
			dialog.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		if (!HttpClientManager.CheckForInternetConnection())
		{
			DialogManager.GetInstance().ShowSomethingWentWrong();
			return;
		}
		LocalizationManager.instance.GetSupportedLanguageTexts(OnTextsLoaded);
	}

	private void OnTextsLoaded()
	{
		loadingScreen.Init();
		if (PreferenceManager.CheckUserId())
		{
			// The stored id goes with every request, so the server answers with that player.
			HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
			requestObject.onSuccess += GetUserInfoSuccess;
			requestObject.onError += GetUserInfoError;
			HttpClientManager.getInstance().getUserInfo(null, PreferenceManager.getInstance().GetLocalizationLanguage(), "-1", null, -1, -1, -1L, new int[2] { 800, 480 }, null, false, 1, 0, requestObject);
		}
		else
		{
			DialogManager.GetInstance().ShowAgeDialog();
		}
	}

	public void GetUserInfoSuccess(object json)
	{
		GlobalScene.instance.RunOnMainThread(delegate
		{
			DataManager.GetInstanse().userData = new data.UserData((IDictionary)json);
			DataManager.GetInstanse().userData.CalculateCanSendMail();
			AnalyticsManager.instance.SetUserProperties();
			NewsManager.GetInstance().InitNews(((IDictionary)json)["news"] as IList);
			PreferenceManager.SetUserId(DataManager.GetInstanse().userData.id);
			SceneManager.LoadScene("GameScene");
		});
	}

	private void GetUserInfoError(string errorMessage)
	{
		GlobalScene.instance.RunOnMainThread(DialogManager.GetInstance().ShowSomethingWentWrong);
	}
}
