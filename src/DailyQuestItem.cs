using UnityEngine;

public class DailyQuestItem : MonoBehaviour
{
}
