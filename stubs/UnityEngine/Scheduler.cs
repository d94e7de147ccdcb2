// Stands in for the Unity engine's Invoke and coroutine scheduling, on scaled game time; written
// from the game's calls; not the engine's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal float resumeTime;
		internal int steppedFrame;
		internal bool finished;
		internal bool stopped;

		internal bool Over
		{
			get { return finished || stopped; }
		}
	}

	internal class Scheduler
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string methodName;
			public float due;
		}

		List<Invocation> invocations = new List<Invocation>();
		List<Coroutine> coroutines = new List<Coroutine>();

		internal void Clear()
		{
			invocations.Clear();
			coroutines.Clear();
		}

		internal void AddInvoke(MonoBehaviour target, string methodName, float time)
		{
			Invocation invocation = new Invocation();
			invocation.target = target;
			invocation.methodName = methodName;
			invocation.due = Time.time + time;
			invocations.Add(invocation);
		}

		internal void CancelInvoke(MonoBehaviour target, string methodName)
		{
			invocations.RemoveAll(delegate(Invocation i) { return i.target == target && (methodName == null || i.methodName == methodName); });
		}

		/// <summary>
		/// Calls the invokes that were due when the pass began, earliest first.
		/// </summary>
		internal void RunInvokes()
		{
			List<Invocation> due = invocations.FindAll(delegate(Invocation i) { return i.due <= Time.time; });
			due.Sort(delegate(Invocation a, Invocation b) { return a.due.CompareTo(b.due); });
			foreach (Invocation invocation in due)
			{
				if (!invocations.Remove(invocation))
				{
					continue;
				}
				if (!invocation.target)
				{
					continue;
				}
				if (!Messages.Call(invocation.target, invocation.methodName, null))
				{
					Debug.LogError("Trying to Invoke method: " + invocation.target.GetType().Name + "." + invocation.methodName + " couldn't be called.");
				}
			}
		}

		/// <summary>
		/// Runs the routine to its first yield at once, as the engine does.
		/// </summary>
		internal Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine();
			coroutine.owner = owner;
			coroutine.routine = routine;
			coroutine.methodName = methodName;
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if (coroutine.owner == owner && (methodName == null || coroutine.methodName == methodName))
				{
					coroutine.stopped = true;
				}
			}
		}

		internal void Forget(MonoBehaviour owner)
		{
			CancelInvoke(owner, null);
			StopCoroutines(owner, null);
		}

		internal void RunCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.Over && coroutine.steppedFrame != Time.frameCount && Ready(coroutine))
				{
					Step(coroutine);
				}
			}
			coroutines.RemoveAll(delegate(Coroutine c) { return c.Over; });
		}

		static bool Ready(Coroutine coroutine)
		{
			object wait = coroutine.waitFor;
			if (wait is WaitForSeconds)
			{
				return Time.time >= coroutine.resumeTime;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).Over;
			}
			if (wait is WWW)
			{
				return ((WWW)wait).isDone;
			}
			if (wait is AsyncOperation)
			{
				return ((AsyncOperation)wait).isDone;
			}
			// Any other yielded value, null included, lets the routine go on in the next pass, so
			// a yielded IEnumerator is not run here, whereas the engine runs it as a nested
			// coroutine and waits for it to end.
			return true;
		}

		static void Step(Coroutine coroutine)
		{
			coroutine.steppedFrame = Time.frameCount;
			try
			{
				if (!coroutine.routine.MoveNext())
				{
					coroutine.finished = true;
					return;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
				coroutine.finished = true;
				return;
			}
			coroutine.waitFor = coroutine.routine.Current;
			WaitForSeconds seconds = coroutine.waitFor as WaitForSeconds;
			if (seconds != null)
			{
				coroutine.resumeTime = Time.time + seconds.seconds;
			}
		}
	}
}
