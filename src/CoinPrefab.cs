/*
 * Animates a floating reward popup that shows a signed amount and a currency icon, placed at a
 * world object, a UI object or the screen centre. Init fixes the start position, duration and
 * icon. Update then eases three overlapping effects measured from creation time: a small upward
 * drift, a quick scale-in and a fade-out over the last part of the duration. When the fade
 * finishes, the popup clears the shared action-manager animation flags and destroys itself.
 */
using UnityEngine;

public class CoinPrefab : MonoBehaviour {

    public enum Type { Coin, Diamond, Food, Silver }

    public UISprite sprite;
    public UILabel text;
	public UIPanel panel;

    private GameScene gameScene;
    private Transform fromObject;
    private float startDelay;
    private float startTime;
    private float tweenTime;
    private bool fromUI;

    private Camera mainCamera;
    private Camera uiCamera;

    private Vector2 oldPos, newPos;

    private float scaleTime = 0.2f;
    public float fadeTime = 0.7f;

	public static readonly string coin="coin";
	public static readonly string feather="feather";
	public static readonly string food="hungerIcon";
	public static readonly string silver="bone";

    void Awake() {
        mainCamera = Camera.main;
        uiCamera = InputController.GetInstance().uiCamera;
        gameScene = mainCamera.GetComponent<GameScene>();
		panel = GetComponent<UIPanel>();
        // Timing starts from creation, so all three curves in Update are measured from this
        // moment.
        startTime = Time.time;        

    }

    void Start() {
        transform.localScale = Vector3.zero;
    }

    void Update() {
        // A world-space source is projected through the main camera to the screen and back into
        // UI-camera space every frame, so the popup follows a moving object.
        if (fromObject != null) {
            if (!fromUI) {
                newPos = (Vector2)uiCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(fromObject.position));
            }
            else {
                newPos = (Vector2)fromObject.position;
            }
        }



        float coef = Mathf.Clamp((Time.time - startTime) / tweenTime, 0f, 1f);

        coef = CalculateCoef(coef);

        transform.position = Vector2.Lerp(newPos, newPos + Vector2.up * 0.2f, coef);

        // Scale-in lasts scaleTime (0.2) of the duration; with a 1 s tween the popup reaches full
        // size after 0.2 s.
        coef = Mathf.Clamp((Time.time - startTime) / (tweenTime * scaleTime), 0f, 1f);
        coef = CalculateCoef(coef);
        transform.localScale = Vector3.one * coef;

        // The fade starts at fadeTime (0.7) of the duration and runs for the rest of it. At 0.85
        // of the duration the linear value is 0.5, which eases to 0.75 and gives alpha 0.25.
        coef = Mathf.Clamp((Time.time - (startTime+tweenTime*fadeTime)) / ((1f-fadeTime) * tweenTime), 0f, 1f);
        coef = CalculateCoef(coef);
        panel.alpha = 1f - coef;

        oldPos = newPos;

        // coef here holds the fade value, so completion happens only once the popup is fully
        // transparent.
        if (coef >= 1f) {
            OnCoinComplete();
        }
    }

    /// <summary>
    /// Quadratic ease-out: 0 maps to 0, 0.5 to 0.75 and 1 to 1.
    /// </summary>
    public float CalculateCoef(float normalizedLinearCoef) {
        return 1f - Mathf.Pow(normalizedLinearCoef - 1, 2);
    }

    public void Init(int count, bool slow, Transform fromObj, bool isFromUI, float delay, Type type, int panelDepth) {
        fromObject = fromObj;
        startDelay = delay;
        fromUI = isFromUI;
        tweenTime = slow ? util.UtilConstants.TOAST_TIME_LONG : util.UtilConstants.TOAST_TIME; 

		panel.depth = panelDepth;

        Vector2 pos;
        if (fromObject == null) {
            pos = (Vector2)uiCamera.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2));
        } else {
            if (!fromUI) {
                pos = (Vector2)uiCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(fromObject.position));
            } else {
                Debug.Log(fromObject.position);
                pos = (Vector2)fromObject.position;
            }            
        }
        transform.position = (Vector3)(oldPos = newPos = pos);
        string cnt = count.ToString();
        // Positive counts get a plus sign, so 5 shows as "+5", while 0 and -3 are shown unchanged.
        if (count > 0) {
            cnt = "+" + cnt;
        }
        text.text = cnt;
        SetType(type);
    }

    public void SetType(Type type) {        
        NGUITools.SetActive(text.gameObject, true);
        NGUITools.SetActive(sprite.gameObject, true);        
        if (type.Equals(Type.Coin)) {
            sprite.spriteName = coin;
        } else if (type.Equals(Type.Diamond)) {
            sprite.spriteName = feather;
        } else if (type.Equals(Type.Food)) {
            sprite.spriteName = food;
        } else if (type.Equals(Type.Silver)) {
            sprite.spriteName = silver;
        }
    }

    public void SetValues() {
        data.UserData userData = DataManager.GetInstanse().userData;
        // Needs level to be at least 1 and below the leveling table length, because both level and
        // level-1 are indexed.
        int nextLevelExp = userData.configData.leveling[userData.level];
        int prevLevelExp = userData.configData.leveling[userData.level - 1];
        gameScene.SetCoins(userData.coin);
        gameScene.setExp(userData.experience, nextLevelExp, prevLevelExp,userData.level);
        gameScene.SetFeathers(userData.feather);
        gameScene.SetFood(userData.food);
        gameScene.SetBone(userData.bone);
    }

    public void OnCoinComplete() {
        manager.ActionManager.getInstanse().isAnimating = false;
        manager.ActionManager.getInstanse().tweenDelay = 0;
        NGUITools.Destroy(gameObject);
    }

}
