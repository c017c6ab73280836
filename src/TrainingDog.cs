using UnityEngine;

/// <summary>
/// The mini-game dog's link back to the training game it plays in.
/// </summary>
public class TrainingDog : MonoBehaviour
{
	public TrainingGames trainigGames;
}
