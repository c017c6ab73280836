/*
 * An empty MonoBehaviour; attached to an object, it adds no behaviour.
 */
using UnityEngine;

public class ProducerItem : MonoBehaviour
{
}
