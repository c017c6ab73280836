// Stand-in for NGUI's UIScrollView (a panel whose content scrolls; no dragging without a touch screen).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
	}

	public delegate void OnDragNotification();

	public Movement movement;
	public OnDragNotification onDragStarted;
	Vector3 mStart;

	public UIPanel panel => GetComponent<UIPanel>();

	public bool canMoveHorizontally => movement == Movement.Horizontal;

	public bool canMoveVertically => movement == Movement.Vertical;

	void Awake()
	{
		mStart = transform.localPosition;
	}

	public void ResetPosition()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
		{
			sp.enabled = false;
		}
		UIPanel.Move(transform, mStart);
	}
}
