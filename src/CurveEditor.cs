using UnityEngine;

/// <summary>
/// Holds a curve set in the editor; the prize carousel reads its spin-up from it. It starts as an
/// ease-in-out from 0 to 1.
/// </summary>
public class CurveEditor : MonoBehaviour
{
	public AnimationCurve customCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
}
