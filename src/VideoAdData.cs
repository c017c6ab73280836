/// <summary>
/// A rewarded video ad's settings and how often it was watched.
/// </summary>
public class VideoAdData
{
	public int adID;
	public string adName;
	public float adProbability;
	public string rewardType;
	public int rewardValue;
	public int viewCount;
}
