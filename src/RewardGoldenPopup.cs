/*
 * Shows one chest reward among the progress steps and loads its picture. setRewardData must come
 * first, because InitView and StartPackImageLoad both read the chest it looks up.
 * StartPackImageLoad only raises a flag; the next Update starts the download once, and
 * ImgDownloadComplete puts the texture in place. Clicking the popup claims through progressStep.
 */
using data;
using loader;
using manager;
using UnityEngine;

public class RewardGoldenPopup : MonoBehaviour
{
    public UILabel packNameText;
    public UILabel packPackText;
    private bool downloadImage;
    private string imgUrl = string.Empty;
    private string path = string.Empty;
    public RewardData rewardData;
    public ProgressStep progressStep;
    private ChestData chestData;

    public UITexture packTexture;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (downloadImage)
        {
            AssetManager.GetInstance().LoadImage(imgUrl, path, ImgDownloadComplete);
            downloadImage = false;
        }
    }

    public void InitView()
    {
        EventDelegate.Add(gameObject.GetComponent<UIButton>().onClick, progressStep.ClaimProgressiveEvent);
        if (chestData != null)
        {
            packPackText.text = StringsConstants.pack;
            packNameText.text = chestData.name;
            if (chestData.type.Equals(ChestData.TYPE_RESOURCE))
            {
                // Resource chests show the count of their first reward in place of the pack text,
                // so rewardList needs at least one item.
                packPackText.text = string.Empty + chestData.rewardList[0].valueObject.count; 
                packPackText.fontSize = 30;
                packPackText.keepCrispWhenShrunk = UILabel.Crispness.Always;
            }
        }
        else
        {
            packNameText.text = string.Empty;
        }
    }

    public void setRewardData(RewardData rd)
    {
        rewardData = rd;
        chestData = ChestManager.GetInstance().GetChestDataById(rewardData.valueObject.id);
    }

    public void StartPackImageLoad()
    {
        if (chestData != null)
        {
            imgUrl = chestData.Url;
            path = chestData.Path;
            downloadImage = true;
            packPackText.text = StringsConstants.pack;
            packNameText.text = chestData.name;
        }
    }

    public void ImgDownloadComplete(string path)
    {
        //If the object has already been destroyed, the code should not do any thing
		if (this == null) 
		{
			return;
		}
        
        if (packTexture == null) 
		{
			// Falls back to a UITexture on the same GameObject, and stops if there is none.
			packTexture = GetComponent<UITexture>();
			if (packTexture == null)
			{
				return;
			}
        }
        // The texture is read from the loader's cache by the path passed to this callback; that
        // parameter shadows the path field.
        packTexture.mainTexture = DataLoader.getInstance().textures[path];
    }
}
