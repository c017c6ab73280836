using UnityEngine;

public class QuestStoryDogItem : MonoBehaviour
{
}
