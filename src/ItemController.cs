using UnityEngine;

public class ItemController : MonoBehaviour
{
}
