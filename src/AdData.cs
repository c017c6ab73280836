/// <summary>
/// A cross-promotion ad: the promoted app and what watching it rewards.
/// </summary>
public class AdData
{
	public string packageName;
	public float probability;
	public string rewardType;
	public int rewardValue;
}
