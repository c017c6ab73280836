using UnityEngine;

public class QuestBreedItem : MonoBehaviour
{
}
