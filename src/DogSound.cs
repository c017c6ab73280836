/*
 * An empty component: it adds nothing beyond what MonoBehaviour gives every script.
 */
using UnityEngine;

public class DogSound : MonoBehaviour
{
}
