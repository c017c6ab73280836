/*
 * Makes a wall collider a trigger with a frozen kinematic Rigidbody. While the mouse is over the
 * wall, it reports the wall's index to GameScene.wallMouseOver.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	private Rigidbody rigidbody;

	public int wallindex;

	public Wall()
	{
	}

	private void Start()
	{
		// Reads one digit after a prefix as long as the tag: tag "Wall" and name "Wall3" give 3. A
		// non-digit at that spot makes int.Parse throw.
		this.wallindex = int.Parse(this.name.Substring(base.gameObject.tag.Length, 1));
		base.GetComponent<Collider>().isTrigger = true;
		if (this.rigidbody == null)
		{
			this.rigidbody = base.gameObject.AddComponent<Rigidbody>();
			this.rigidbody.isKinematic = true;
			this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			this.rigidbody.useGravity = false;
		}
	}

	private void Update()
	{
	}

	public void OnMouseOver()
	{
		GameScene.wallMouseOver = this.wallindex;
	}
}
