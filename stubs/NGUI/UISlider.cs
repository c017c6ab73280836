// Stand-in for NGUI's UISlider (a progress value from 0 to 1; no renderer).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get => mValue;
		set => mValue = Mathf.Clamp(value, 0f, 1f);
	}
}
