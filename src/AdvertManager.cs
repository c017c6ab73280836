using System;

/// <summary>
/// Rewarded video ads. No ad network is linked into this build, so no ad is ever available.
/// </summary>
public class AdvertManager
{
	private static AdvertManager instance;

	public static AdvertManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AdvertManager();
		}
		return instance;
	}

	public bool AdExists()
	{
		return false;
	}

	/// <summary>onWatched runs only after an ad was watched to its end; onFailed when none was.</summary>
	public void ShowAd(Action onWatched, Action onFailed = null)
	{
		if (!AdExists())
		{
			UnityEngine.Debug.Log("No ad available");
			if (onFailed != null)
			{
				onFailed();
			}
		}
	}
}
