/*
 * Reward card for one progress step in the friend-invite flow. On Start it fills the description
 * and reward count and wires its button to the step's claim. The title depends on whether the step
 * can be claimed. rewardData and progressStep must be assigned before Start runs.
 */
using UnityEngine;

public class StepRewardView : MonoBehaviour {
	public UILabel title;
	public UILabel description;
	public UILabel rewardText;
	public UISprite reward;
	public RewardData rewardData;
	public ProgressStep progressStep;

	void Start () {

		InitView();
	
	}

	// Update is called once per frame
	void Update () {

	
	}

	public void InitView()
	{

		description.text = StringsConstants.fbInviteRewardDesc;
		rewardText.text = rewardData.valueObject.count.ToString();
		// The button is the UIButton on this same GameObject.
		EventDelegate.Add(gameObject.GetComponent<UIButton>().onClick, progressStep.ClaimProgressiveEvent);
		if (progressStep.canClaim == true) 
		{
			title.text = StringsConstants.fbInviteCollectRewardTitle;
		} 
		else 
		{
			title.text = StringsConstants.fbInviteRewardTitle;
		}
		
	}
	public void SetRewardSprite(UISprite sprite)
	{
		// Only the sprite name is copied, so the new sprite must exist in the atlas this UISprite
		// already uses.
		reward.spriteName = sprite.spriteName;
	}
	
}
