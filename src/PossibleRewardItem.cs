/*
 * Sets the icon of a possible reward from its type. Experience, food, coins, bones and diamonds
 * each get their own sprite, with diamonds shown as "feather". Chests, creatures, items and cards
 * keep whatever sprite the prefab already has.
 */
using util;
using loader;
using manager;
using data;
using UnityEngine;


public class PossibleRewardItem : MonoBehaviour
{
    public UISprite resourceIcon;

    void Start ()
    {
    }

    public void Init (RewardData data)
    {
        // Experience is checked outside the if-else chain below, so the chain still runs for it
        // afterward.
        if (data.type.Equals (RewardManager.TYPE_EXP)) {
            resourceIcon.spriteName = "reward_exp";
        }
        if (data.type.Equals (RewardManager.TYPE_FOOD)) {
            resourceIcon.spriteName = "hungerIcon";
        } else if (data.type.Equals (RewardManager.TYPE_COIN)) {
            resourceIcon.spriteName = "coin";
        } else if (data.type.Equals (RewardManager.TYPE_BONE)) {
            resourceIcon.spriteName = "bone";
        } else if (data.type.Equals (RewardManager.TYPE_DIAMOND)) {
            resourceIcon.spriteName = "feather";
        } else if (data.type.Equals (RewardManager.TYPE_CHEST)) {
        } else if (data.type.Equals (RewardManager.TYPE_CREATURE)) {
        } else if (data.type.Equals (RewardManager.TYPE_ITEM)) {
        } else if (data.type.Equals (RewardManager.TYPE_CARD)) {
        }

    }

    void Update ()
    {
    }
}
