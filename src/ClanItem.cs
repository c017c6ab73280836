using UnityEngine;

/// <summary>
/// One clan in the clan join list.
/// </summary>
public class ClanItem : MonoBehaviour
{
}
