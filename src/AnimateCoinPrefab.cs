using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// For handling coin animation using scene.
/// </summary>
public class AnimateCoinPrefab : MonoBehaviour {
    private GameScene gameScene;

    public AnimateCoinPrefab () {
    }

    // Use this for initialization
    void Start () {
        gameScene = GameScene.instance;
    }

    // Update is called once per frame
    void Update () {
    }

    public void OnCoinAnimateComplete (int index) {
        // Only the last coin, index ANIMATED_COIN_COUNT - 1, animates the counter icon, once per
        // burst; every coin still destroys itself below.
        if (index == util.UtilConstants.ANIMATED_COIN_COUNT - 1) {
            gameScene.AnimateCurrencyCoinImage();
        }

        NGUITools.Destroy(gameObject);
    }
}
