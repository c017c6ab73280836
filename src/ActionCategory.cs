/*
 * Builds a tree of actions in which each category scores itself by its best runnable child. It
 * also passes down, through valueBack, the best competing score found outside each subtree.
 * UpdateValue must run first, because UpdateCategoriesBack reads the stored values.
 */
using System.Collections.Generic;

public class ActionCategory : IAction, IAnimAction
{
	public IList<IAnimAction> childActions;

	public AnimAction defaultAction;

	public float valueBack;

	public GameScene gameScene { get; set; }

	public DogAI dog { get; set; }

	public string actionName { get; set; }

	public int layerIndex { get; set; }

	public ActionCategory parentAction { get; set; }

	public float value { get; set; }

	public ActionCategory(string name, IList<IAnimAction> list)
	{
		actionName = name;
		childActions = list;
		if (childActions == null)
		{
			return;
		}
		for (int i = 0; i < childActions.Count; i++)
		{
			childActions[i].parentAction = this;
			// If several children are marked as default, the last one in the list wins.
			if (childActions[i] is AnimAction && (childActions[i] as AnimAction).isDefaultAction)
			{
				defaultAction = childActions[i] as AnimAction;
			}
		}
	}

	public void UpdateValue()
	{
		value = 0f;
		for (int i = 0; i < childActions.Count; i++)
		{
			float childValue;
			if (childActions[i] is AnimAction)
			{
				AnimAction animAction = childActions[i] as AnimAction;
				childValue = ((!animAction.CanDo()) ? 0f : animAction.value);
			}
			else
			{
				ActionCategory actionCategory = childActions[i] as ActionCategory;
				actionCategory.UpdateValue();
				childValue = actionCategory.value;
			}
			if (childValue > value)
			{
				value = childValue;
			}
		}
	}

	/// <summary>
	/// Example: children A (action, 0.5, can do), B (category, 0.3) and C (category, 0.7), called
	/// with 0, give B 0.7 and C 0.5. Each child category receives the larger of its parent's
	/// valueBack and its siblings' values.
	/// </summary>
	public void UpdateCategoriesBack(float max = 0f)
	{
		valueBack = max;
		for (int i = 0; i < childActions.Count; i++)
		{
			if (childActions[i] is AnimAction)
			{
				continue;
			}
			max = valueBack;
			for (int j = 0; j < childActions.Count; j++)
			{
				if (i != j && (!(childActions[j] is AnimAction) || (childActions[j] as AnimAction).CanDo()))
				{
					float siblingValue = childActions[j].value;
					if (siblingValue > max)
					{
						max = siblingValue;
					}
				}
			}
			(childActions[i] as ActionCategory).UpdateCategoriesBack(max);
		}
	}
}
