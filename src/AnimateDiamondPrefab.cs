using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// For handling diamond animation using scene.
/// </summary>
public class AnimateDiamondPrefab : MonoBehaviour {
    private GameScene gameScene;

    public AnimateDiamondPrefab () {
    }

    // Use this for initialization
    void Start () {
        gameScene = GameScene.instance;
    }

    // Update is called once per frame
    void Update () {
    }

    public void OnCoinAnimateComplete (int index) {
        // Only the last diamond, index ANIMATED_DIAMOND_COUNT - 1, animates the counter icon, once
        // per burst; every diamond still destroys itself below.
        if (index == util.UtilConstants.ANIMATED_DIAMOND_COUNT - 1) {
            gameScene.AnimateCurrencyDiamondImage();
        }

        NGUITools.Destroy(gameObject);
    }
}
