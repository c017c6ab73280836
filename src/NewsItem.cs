/*
 * Fills one news entry with its title and description, downloads its header image into the local
 * news folder, and prefetches its tutorial card images. When the entry has tutorial cards, the
 * tutorial button hides the news dialog and opens the dynamic tutorial dialog built from the same
 * news data.
 */
using System;
using data;
using loader;
using manager;
using UnityEngine;
using System.IO;
using util;

public class NewsItem : MonoBehaviour
{

    public UITexture texture;
    public UILabel title;
    public UILabel desc;
    public UIButton tutorialBtn;

    GameScene gameScene;
    NewsData newsData;


    public void InitNewsItem(NewsData curData){
		newsData = curData;
        gameScene = GameScene.instance;

        title.text = newsData.title;
        desc.text = newsData.descrpition;

        LoadImages(newsData);

        // The click handler is attached only when the card count is nonzero; the visibility set
        // below then shows the button only for a positive count.
        if (curData.tutorialCards == 0) {
            tutorialBtn.gameObject.SetActive(false);
        } else {
            EventDelegate.Add(tutorialBtn.onClick, () => {
                gameScene.newsDialog.Hide();
                gameScene.tutorialDialogDynamic.Show(false);
                gameScene.tutorialDialogDynamic.InitDynamicTutorialDialog(newsData);
            });
        }

        if (newsData.tutorialCards > 0) {
            tutorialBtn.gameObject.SetActive(true);
        } else {
            tutorialBtn.gameObject.SetActive(false);
        }
	}

    void LoadImages(NewsData curData){
        string localFolder = UtilConstants.NEWS_PATH;
        try {
            if (!Directory.Exists (localFolder)) {
                Directory.CreateDirectory (localFolder);
            }

            // Only the header image reports back through ImgDownloadComplete; card images are
            // downloaded without a callback.
            AssetManager.GetInstance ().Download (curData.imgUrl, localFolder, false, ImgDownloadComplete);

            if (curData.tutorialCards != 0) {
                // Cards go into a subfolder named after the news id. For id 7 with 3 cards, the
                // URLs are NEWS_URL + "7/1.png" through "7/3.png".
                localFolder = localFolder + "/" + curData.id;
                if (!Directory.Exists(localFolder)) {
                    Directory.CreateDirectory (localFolder);
                }
                string url;
                for (int i = 0; i < newsData.tutorialCards; i++) {
                    url = UtilConstants.NEWS_URL + newsData.id + "/" + (i+1) + ".png";
                    AssetManager.GetInstance ().Download (url, localFolder, false, null);
                }
            }

        } catch (Exception e) {
            // Exceptions are logged and swallowed, so a failure stops any remaining card downloads
            // without affecting the rest of InitNewsItem.
            Debug.Log (e.Message + "\n" + e.StackTrace);
        }
    }

    public void ImgDownloadComplete (string path)
    {
        // Falls back to a UITexture on the same object and leaves the image unchanged if there is
        // none.
        if (texture == null) {
            texture = GetComponent<UITexture> ();
            if (texture == null) {
                return;
            }
        }
        texture.mainTexture = DataLoader.getInstance ().textures [path];
    }
}
