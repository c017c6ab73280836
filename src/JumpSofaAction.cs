using System.Collections;

/// <summary>
/// The dog jumps onto a sofa or bed of the room that has a free place, naps there and jumps down.
/// </summary>
public class JumpSofaAction : JumpCustomAction
{
	public JumpSofaAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}

	protected override JumpableItem GetItem()
	{
		return gameScene.roomItems.Find(item => item is JumpableItem && ((JumpableItem)item).GetFreeMatchTarget(dog) != null) as JumpableItem;
	}
}
