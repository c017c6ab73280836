// Stand-in for Unity's coroutine handle and yield instructions (engine stand-in).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext() => keepWaiting;

		public void Reset()
		{
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal bool done;
		object wait;
		int frame;
		double until;

		internal bool Ready => wait is Coroutine c ? c.done : frame < Time.frames && Time.now >= until - 1e-5;

		internal void Step()
		{
			while (stack.Count > 0 && !done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (System.Exception ex)
				{
					Debug.LogException(ex);
					break;
				}
				if (!more)
				{
					stack.Pop();
				}
				else if (e.Current is IEnumerator inner)
				{
					stack.Push(inner);
				}
				else
				{
					wait = e.Current;
					frame = Time.frames;
					until = Time.now + (wait is WaitForSeconds w ? w.seconds : 0);
					return;
				}
			}
			done = true;
		}
	}
}
