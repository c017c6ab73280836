using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The dog jumps from the floor onto a room item's interaction point; it stands there when the
/// clip ends.
/// </summary>
public class JumpUpAction : AnimAction
{
	private DecorInteractionPoint point;

	public JumpUpAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
		: base(dog, scene, name, layer, dogJson, dogCurJson)
	{
	}

	public override void InitAction(ActionParameters actionParameters)
	{
		Dictionary<ActionParametersKeys, object> parameters = actionParameters.GetParameters();
		point = (DecorInteractionPoint)parameters[ActionParametersKeys.interactionPoint];
		base.InitAction(actionParameters);
	}

	public override void StartAction()
	{
		base.StartAction();
		// The dog leaves the nav mesh while it is up on the item.
		dog.agent.enabled = false;
		dog.transform.LookAt(new UnityEngine.Vector3(point.transform.position.x, dog.transform.position.y, point.transform.position.z));
		StartActionAnim();
		dog.locomotion.Do(actionName, layerIndex, isFocusActive, isHeadActive, true, isTailActive, 0f, tailMinValue, 1f);
		dog.curAnimAction[layerIndex] = this;
	}

	public override void ClipEnded()
	{
		dog.transform.position = point.GetInteractionPosition();
		dog.transform.rotation = point.transform.rotation;
		ActionComplete();
	}
}
