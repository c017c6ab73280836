using UnityEngine;

/// <summary>
/// A smile that pops up over a petted dog after a delay, rises into the mood meter (a step of it)
/// and then removes itself.
/// </summary>
public class MoodObject : MonoBehaviour
{
	public static readonly string happySmileStr = "happy_smile";

	private static readonly float LIFE_TIME = 1f;
	private static readonly float RISE = 0.3f;

	public UISprite sprite;

	private Vector3 startPosition;
	private float delay;
	private float time;

	public void Init(DogAI dog, Vector2 worldPos, string spriteName, float delay)
	{
		sprite.spriteName = spriteName;
		this.delay = delay;
		transform.position = startPosition = worldPos;
	}

	private void Update()
	{
		time += Time.deltaTime;
		transform.position = startPosition + Vector3.up * RISE * Mathf.Clamp01((time - delay) / LIFE_TIME);
		if (time >= delay + LIFE_TIME)
		{
			// The smile has risen into the mood meter: one step of it.
			GameScene.instance.dogMoodProgress.IncrementValue();
			Destroy(gameObject);
		}
	}
}
