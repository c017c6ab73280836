/*
 * A turn variant with TurnAction's behaviour, used by TapInterruption to face the camera.
 */
using System.Collections;

public class TurnTapAction : TurnAction
{
	public TurnTapAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}
}
