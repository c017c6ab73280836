/*
 * Builds a RewardData from the dictionary under the rewards key of the given data.
 */
using System.Collections;
using MiniJSON;

public class SocialMediaRewardData : RewardData
{
	public string rewardType;

	public SocialMediaRewardData (IDictionary socialMediaData) : base ((IDictionary)socialMediaData ["rewards"])
	{
	}
}
