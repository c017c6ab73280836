using UnityEngine;

/// <summary>
/// The friends tab, headed by the player's name.
/// </summary>
public class FriendsTab : MonoBehaviour
{
	public UILabel userNameLabel;

	public void UserRenamed(string name)
	{
		userNameLabel.text = name;
	}
}
