// Stand-in for Unity's MonoBehaviour: coroutines, Invoke and its kin (engine stand-in; the life cycle runs from EngineLoop).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this };
			c.stack.Push(routine);
			EngineLoop.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
			}
		}

		public void Invoke(string methodName, float time) => EngineLoop.invokes.Add(new EngineLoop.Call { owner = this, method = methodName, at = Time.now + time });

		public void CancelInvoke() => EngineLoop.invokes.RemoveAll(c => c.owner == this);

		public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(c => c.owner == this && c.method == methodName);
	}
}
