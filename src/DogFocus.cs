using UnityEngine;

/// <summary>
/// The point a dog's head looks at (Locomotion.StartTargetFocus): it glides after its target so the
/// head turns smoothly. head is the dog's head bone.
/// </summary>
public class DogFocus : MonoBehaviour
{
	public const float followSpeed = 5f;

	public Transform head;

	public Transform target;

	void Update()
	{
		if (target != null)
		{
			transform.position = Vector3.Lerp(transform.position, target.position, followSpeed * Time.deltaTime);
		}
	}
}
