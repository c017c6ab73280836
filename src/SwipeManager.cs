/*
 * Turns a single pointer's press, drag and release into gesture names and passes them to the
 * static OnGestureStart and OnGestureEnd delegates. On press the accumulators are reset. While the
 * pointer is held, each frame adds its movement to the net vector deltaMove and the movement's
 * length to the path length sumMove. On release the two are compared to pick a click, a straight
 * swipe or unknown. A path that has looped back on itself while still held starts a "love"
 * gesture, which ends on release or on cancel. The particle effect follows the pointer through the
 * UI camera.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour {
	public const string upStr = "up";
	public const string loveStr = "love";
	public const string downStr = "down";
	public const string leftStr = "left";
	public const string rightStr = "right";
	public const string clickStr = "click";
	public const string unknownStr = "unknown";

	public static SwipeManager instance;
	
	private Vector2 oldPosition;	
	private Vector2 deltaMove;
	private float sumMove;
	private int index;
	/// <summary>
	/// On release, a drag counts as a straight swipe only if its net displacement is more than 80%
	/// of the path walked.
	/// </summary>
	private const float linePercentCoef = 0.8f;
	/// <summary>
	/// While the pointer is held, a path over 200 whose net displacement is below 20% of it starts
	/// "love". Example: going 150 right and then 140 back gives sumMove 290 and a deltaMove of 10,
	/// which is under 58.
	/// </summary>
	private const float lovePercentCoef = 0.2f;
	/// <summary>
	/// On release, a path of 30 or less is reported as a click.
	/// </summary>
	private const float minDistance = 30;
	private const float minLoveDistance = 200;

	private bool loveStarted;
	private bool allowTouchDetection;
	
	public ParticleSystem swipeParticle;

	public static System.Action<string> OnGestureStart;
	public static System.Action<string> OnGestureEnd;
	
	void Awake()
	{
		if(instance != null)
		{
			// This destroys the older component only, not its GameObject.
			Destroy(instance);
		}

		instance = this;

		swipeParticle.Stop();
	}

	public static void Disable()
	{
		instance.gameObject.SetActive(false);
	}

	public static void Enable()
	{
		instance.gameObject.SetActive(true);
	}
	
	public void GestureDetected(string gesture)
	{
		if(OnGestureStart != null)
		{
			OnGestureStart(gesture);
		}
	}

	public void GestureEnded(string gesture)
	{
		if(OnGestureEnd != null)
		{
			OnGestureEnd (gesture);
		}
	}
	
	void Update()
	{
		// A second touch or a held left shift cancels the gesture, so the release that follows
		// reports nothing.
		if(Input.touchCount > 1 || Input.GetKey(KeyCode.LeftShift))
		{
			allowTouchDetection = false;
			if(loveStarted)
			{
				GestureEnded(loveStr);			
			}

			swipeParticle.Stop();
		}
		else if (Input.GetMouseButtonDown(0))
		{
			deltaMove = Vector2.zero;
			sumMove = 0;
			oldPosition = Input.mousePosition;
			index = 0;
			loveStarted = false;

			swipeParticle.transform.position = InputController.instance.uiCamera.ScreenToWorldPoint(Input.mousePosition);
			swipeParticle.Play();

			allowTouchDetection = true;
		}
		else if(Input.GetMouseButtonUp(0)) 
		{
			if(allowTouchDetection)
			{
				if(loveStarted)
				{
					GestureEnded(loveStr);
				}
				else
				{
					// Example: sumMove 100 with a deltaMove of (90, -20) has a magnitude of about
					// 92, which is over 80. Because |x| is greater than |y| and x is positive, the
					// result is "right".
					if (sumMove > minDistance)
					{
						if(deltaMove.magnitude > linePercentCoef*sumMove)
						{
							// When |x| equals |y|, the vertical branch wins.
							if(Mathf.Abs(deltaMove.x) > Mathf.Abs(deltaMove.y))
							{
								if (deltaMove.x > 0)
								{
									GestureDetected(rightStr);
								}
								else
								{
									GestureDetected(leftStr);
								}
							}
							else
							{
								if(deltaMove.y > 0)
								{
									GestureDetected(upStr);
								}
								else
								{
									GestureDetected(downStr);
								}
							}
						}
						else
						{
							GestureDetected(unknownStr);
						}
					}
					else
					{
						GestureDetected(clickStr);
					}
				}
				
				swipeParticle.Stop();
			}
		}
		else if(Input.GetMouseButton(0) && allowTouchDetection) 
		{
			Vector2 delta = (Vector2)Input.mousePosition - oldPosition;
			
			deltaMove += delta;
			sumMove += delta.magnitude;

			// The loveStarted check makes "love" start at most once per press, and it still ends
			// on release.
			if(!loveStarted && sumMove > minLoveDistance && deltaMove.magnitude < lovePercentCoef*sumMove)
			{
				GestureDetected(loveStr);
				loveStarted = true;
			}

			oldPosition = Input.mousePosition;
			index++;
			
			swipeParticle.transform.position = InputController.instance.uiCamera.ScreenToWorldPoint(Input.mousePosition);
		}
	}
	
	/// <summary>
	/// Wraps an angle into the range -180 to 180 by whole turns. For example, 370 becomes 10 and
	/// -190 becomes 170.
	/// </summary>
	public float NormalizeAngleIn180(float angle) {
		while(angle < -180) {
			angle += 360;
		}
		
		while(angle > 180) {
			angle -= 360;
		}
		
		return angle;
	}
}
