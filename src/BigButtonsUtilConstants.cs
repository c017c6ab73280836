using UnityEngine;

/// <summary>
/// Shared sizes for large buttons. The label is 16 narrower and 18 shorter than the button, and one
/// depth above it, so it draws on top.
/// </summary>
public class BigButtonsUtilConstants : MonoBehaviour {

	public static readonly int buttonWidth = 200;
	public static readonly int buttonHeight = 70;
	public static readonly int buttonDepth = 19;

	public static readonly int labelDepth = 20;
	public static readonly int labelWidth = 184;
	public static readonly int labelHeight = 52;
	public static readonly int labelFontSize = 40;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
