/*
 * Counts a label up or down from one integer to another over a number of seconds. It then removes
 * itself, leaving the final value shown.
 */
using UnityEngine;

public class TextUpdater : MonoBehaviour
{
	private UILabel _label;

	private int _initialValue = 0;

	private int _finalValue = 0;
	private string _format;
	private int _duration = 0;

	private float timeElapsed = 0;

	public void Set(UILabel label, int initialValue, int finalValue, int duration, string format = null)
	{
		_label = label;
		_initialValue = initialValue;
		this._finalValue = finalValue;
		this._duration = duration;
		_format = format;
		_label.text = _initialValue.ToString(_format);
	}

	private void Update()
	{
		timeElapsed += Time.deltaTime;
		// Once the duration has passed, the exact final value is written and only this component
		// is destroyed, not the label.
		if (timeElapsed > _duration)
		{
			_label.text = _finalValue.ToString(_format);
			Destroy(this);
		}
		else
		{
			// The count is linear in time and rounded: 0 to 100 over 2 seconds shows 25 after 0.5
			// seconds.
			int val = Mathf.RoundToInt(Mathf.Lerp(_initialValue, _finalValue, timeElapsed/_duration));
			_label.text = val.ToString(_format);
		}
	}
}
