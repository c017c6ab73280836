// Stand-in for NGUI's UIRect (common base of widgets and panels; no renderer).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}
