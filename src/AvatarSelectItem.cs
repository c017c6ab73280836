/*
 * One selectable avatar cell. Init loads its picture from Facebook for the "fb" id when a profile
 * picture URL is known; otherwise AssetManager loads it, and its callback applies the texture with
 * a mask material. Clicking sends a SetUserAvatar request under a loading screen and hides the
 * dialog. On success the new avatar is stored and the profile tab refreshed.
 */
using System.Collections;
using manager;
using UnityEngine;
using util;

public class AvatarSelectItem : MonoBehaviour
{
    public UIButton selectItemBtn;
    public UISprite backgroung;
    public UITexture picture;
    private GameScene gameScene;

    private bool isSelected = false;
    public string curAvatar;
    private bool inited = false;
    private int index;
    private AvatarSelectDialog avatarSelectDialog;

    // Use this for initialization
    void Start()
    {
        gameScene = GameScene.instance;
        // Existing onClick delegates are cleared first, so ChangeAvatar is the only handler.
        selectItemBtn.onClick.Clear();
        EventDelegate.Add(selectItemBtn.onClick, ChangeAvatar);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init(string avatarID)
    {
        curAvatar = avatarID;
        if (avatarID.Equals("fb") && !FacebookManager.GetInstance().userPicUrl.Equals(string.Empty))
        {
            FacebookManager.GetInstance().SetFbAvatar(picture);
        }
        else
            AssetManager.GetInstance().LoadImage(Util.getLoadUrlByType("avatar", avatarID), Util.getLoadPathByType("avatar"), ImgDownloadComplete);
    }
    
    private IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        picture.mainTexture = www.texture;
    }

    public void ImgDownloadComplete(string path)
    {
        // Returns when picture is null, which includes the item being destroyed before the
        // download finished.
        if (picture == null) return;

        Material material = new Material(Shader.Find("Unlit/Transparent Masked"));
        material.SetTexture("_MainTex", loader.DataLoader.getInstance().textures[path]);
        material.SetTexture("_Mask", Resources.Load("avatarMask") as Texture);
        picture.material = material;
    }

    private void ChangeAvatar()
    {
        DialogManager.GetInstance().ShowLoadingScreen();

        HttpClientManager.RequestObject setUserAvatarRequest = new HttpClientManager.RequestObject();
        setUserAvatarRequest.onSuccess += (jsonObject) => {
            // The user-data and UI updates are passed through RunOnMainThread, since Unity objects
            // are meant to be touched only from the main thread.
            gameScene.RunOnMainThread(delegate ()
            {
                DataManager.GetInstanse().userData.avatar = curAvatar;
                gameScene.friendsDialogScript.profileTabScript.UpdateAndSetUserAvatar();
                DialogManager.GetInstance().HideLoadingScreen();
            });
        };

        HttpClientManager.getInstance().SetUserAvatar(curAvatar, setUserAvatarRequest);
        // The dialog is hidden right after sending, without waiting for the response; the loading
        // screen is hidden by the success callback.
        gameScene.avatarSelectDialog.Hide();
    }
}
