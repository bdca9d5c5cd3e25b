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
		public bool isActiveAndEnabled => enabledValue && owner != null && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Unity's MonoBehaviour also has StartCoroutine and StopCoroutine overloads taking a
		/// method name or an IEnumerator. This class has only these.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) => Engine.CreateScriptable(type);
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Engine.CreateScriptable(typeof(T));
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal bool done;
		internal object waitingFor;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame { }
}
