/*
 * A turn variant that reuses TurnAction's behaviour unchanged.
 */
using System.Collections;

public class TurnSitAction : TurnAction
{
	public TurnSitAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}
}
