/*
 * Shows one selectable language row with its name, flag icon and active highlight.
 * InitLanguageItem stores the dialog and language data, fills the label, highlights the row when
 * it matches the user's current language and marks the flag for loading. The next Update sends the
 * icon request to AssetManager. Its callback ImgDownloadComplete sets the texture only when the
 * returned file matches the requested icon. Clicking the row hides the owning dialog and switches
 * the language.
 */
using UnityEngine;
using data;
using System;
using manager;

public class LanguagesItem : MonoBehaviour {	
	public UITexture flagImage;
	public UILabel countryName;
	public UIButton itemBtn;
	public UISprite activeFrame;
	public Color activeLabelColor;
	public Color defaultLabelColor;
	private SupportedLanguageData supportedLanguageData;
	private LanguagesSelectDialog languagesSelectDialog;
	
	private bool downloadImage = false;
	private string downloadImageUrl = null;
	
	void Start () {
		EventDelegate.Add(itemBtn.onClick, HandleClick);
	}

	public void HandleClick()
	{
		// A click before InitLanguageItem has run does nothing, since no language data is stored
		// yet.
		if(supportedLanguageData != null)
		{
			languagesSelectDialog.Hide();
			LocalizationManager.instance.SetNewLanguage(supportedLanguageData.language);
		}
	}

	public void InitLanguageItem(LanguagesSelectDialog languagesSelectDialog, SupportedLanguageData supportedLanguageData)
	{
		this.languagesSelectDialog = languagesSelectDialog;
		this.supportedLanguageData = supportedLanguageData;

		countryName.text = supportedLanguageData.language;
		InitImageLoad();
		if(LocalizationManager.instance.GetUserCurrentLanguage().Equals(supportedLanguageData.language))
		{
			ShowActiveFrame();
		}
		else
		{
			HideActiveFrame();
		}
	}

	public void ShowActiveFrame()
	{
		activeFrame.gameObject.SetActive(true);
		countryName.color = activeLabelColor;
		countryName.effectStyle = UILabel.Effect.Outline8;
		countryName.effectColor = defaultLabelColor;
		countryName.effectDistance = new Vector2(1f, 1f);
	}

	public void HideActiveFrame()
	{
		activeFrame.gameObject.SetActive(false);
		countryName.color = defaultLabelColor;
		countryName.effectStyle = UILabel.Effect.None;
	}

    public void InitImageLoad()
    {
        // The load is only flagged here and started in Update; clearing the texture keeps a
        // previous flag from showing while the new one loads.
        downloadImage = true;
		downloadImageUrl = supportedLanguageData.icon;
		if (flagImage != null)
        {
            flagImage.mainTexture = null;
        }      
    }

	public void ImgDownloadComplete(string path)
	{
		string downloadingUrlImgPath = null;
		string downloadedImgPath = null;
		
		if (downloadImageUrl != null && path != null) {
			// Only the last path segment, slash included, is compared: "x/y/fr.png" and
			// "cache/fr.png" both give "/fr.png". Callbacks for an icon this row no longer shows
			// are dropped this way.
			downloadingUrlImgPath = downloadImageUrl.Substring (downloadImageUrl.LastIndexOf ("/"));
			downloadedImgPath = path.Substring (path.LastIndexOf ("/"));
		}
		
		if (downloadingUrlImgPath == null || downloadedImgPath == null
			|| !downloadingUrlImgPath.Equals (downloadedImgPath)) {
			return;
		}


		// The callback can arrive after the component is destroyed; Unity's overloaded null check
		// on this catches that case.
		if (flagImage == null && this != null)
		{
			flagImage = GetComponent <UITexture>();
			if (flagImage == null)
			{
				return;
			}
		}
		flagImage.mainTexture = loader.DataLoader.getInstance().textures[path];
	}
	
	void Update () 
	{
		if (downloadImage == true)
		{
			// The full URL is the static host plus the icon path.
			AssetManager.GetInstance().LoadImage (util.UtilConstants.STATIC_HOST_URL+supportedLanguageData.icon, 
			                                      util.UtilConstants.LANGUAGES_PATH, ImgDownloadComplete);
			// The flag is cleared so each InitImageLoad starts exactly one request.
			downloadImage = false;
		}	
	}
}
