// Stand-in for Unity's Behaviour, MonoBehaviour, ScriptableObject and coroutine types (the engine is not available here).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledValue = true;
		internal bool awoken, started, live;
		public bool enabled
		{
			get => enabledValue;
			set { if (enabledValue == value) return; enabledValue = value; Engine.Refresh(this); }
		}
		internal void EnabledSilently(bool value) => enabledValue = value;
		public bool isActiveAndEnabled => enabledValue && owner != null && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var r = Engine.Invoke(this, methodName, value == null ? null : new[] { value }) as IEnumerator;
			return r == null ? null : Engine.StartCoroutine(this, r, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { if (routine != null) Engine.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { if (methodName != null) Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
		public void Invoke(string methodName, float time) => Engine.StartCoroutine(this, Engine.Delayed(this, methodName, time, -1), "invoke:" + methodName);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.StartCoroutine(this, Engine.Delayed(this, methodName, time, repeatRate), "invoke:" + methodName);
		public void CancelInvoke() => Engine.StopCoroutines(this, c => c.methodName != null && c.methodName.StartsWith("invoke:"));
		public void CancelInvoke(string methodName) => Engine.StopCoroutines(this, c => c.methodName == "invoke:" + methodName);
		public bool IsInvoking(string methodName) => Engine.HasCoroutine(this, "invoke:" + methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) => Engine.CreateScriptable(type);
		public static ScriptableObject CreateInstance(string className) => Engine.CreateScriptable(Engine.FindType(className));
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Engine.CreateScriptable(typeof(T));
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal float resumeAt;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < until;
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
}
