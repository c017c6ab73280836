using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The dog jumps from a room item's interaction point down to the floor in front of it and walks
/// on the nav mesh again.
/// </summary>
public class JumpDownAction : AnimAction
{
	private DecorInteractionPoint point;

	public JumpDownAction(DogAI dog, GameScene scene, string name, int layer, IDictionary dogJson, IDictionary dogCurJson)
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
		StartActionAnim();
		dog.locomotion.Do(actionName, layerIndex, isFocusActive, isHeadActive, true, isTailActive, 0f, tailMinValue, 1f);
		dog.curAnimAction[layerIndex] = this;
	}

	public override void ClipEnded()
	{
		dog.transform.position = point.GetJumpPosition(dog, 2);
		dog.agent.enabled = true;
		ActionComplete();
	}
}
