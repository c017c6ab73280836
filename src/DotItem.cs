/*
 * An empty component that adds no state or behaviour of its own.
 */
using UnityEngine;

public class DotItem : MonoBehaviour
{
}
