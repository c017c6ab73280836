/// <summary>
/// Keys of the values an action can be started with (see ActionParameters).
/// </summary>
public enum ActionParametersKeys
{
	isForce,
	targetPoint,
	targetTransform,
	angle,
	actionType,
	interactionPoint,
	minCompleteValue,
	maxCompleteValue,
	completeAction,
	failAction,
	targetReachedAction
}
