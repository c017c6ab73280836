/*
 * A training card that, on click, tells its TrainingGames owner to make this card the current
 * training item.
 */
using UnityEngine;

public class TrainingItem : MonoBehaviour
{
	public TrainingGames trainingGame;

	public string name;

	public string animationName;


	private void Start()
	{
	}

	private void Update()
	{

	}

	public void TrainingCardsClick()
	{
		trainingGame.InitCurrontTrainingItem(this);
	}
}
