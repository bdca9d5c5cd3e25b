// Stand-in for Unity's engine core (the engine is not available here): object registry, lifecycle
// messages, coroutines, destruction and the serializer's defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
		internal static bool loaded;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static IEnumerable<GameObject> Live => objects.Where(g => !g.destroyed);
		internal static void Register(GameObject go) => objects.Add(go);

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (var c in go.transform.children.ToList())
				foreach (var g in Subtree(c.gameObject)) yield return g;
		}

		internal static IEnumerable<Component> InChildren(GameObject go, Type type, bool includeInactive) =>
			Subtree(go).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type));

		/// <summary>
		/// Only components are searched. Unity's FindObjectsOfType also returns loaded objects that
		/// are not components, such as ScriptableObject instances.
		/// </summary>
		internal static IEnumerable<Object> FindObjects(Type type) =>
			components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);

		/// <summary>
		/// Names are matched whole. Unity's GameObject.Find also accepts a path such as
		/// "Parent/Child", which here matches only an object with that literal name.
		/// </summary>
		internal static GameObject Find(string name) => Live.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		// Only the assemblies of this engine's own load context: a host may run several copies side by side.
		internal static Type FindType(string name) =>
			System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly).Assemblies.Select(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.SelectMany(t => t).FirstOrDefault(t => t.Name == name || t.FullName == name);

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static bool IsEngineBase(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(ScriptableObject) || t == typeof(object);

		// The most derived method of that name (private ones too); argc = -1 takes one with 0 or 1 parameters.
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			if (methodCache.TryGetValue((type, name, argc), out var m)) return m;
			for (Type k = type; k != null && !IsEngineBase(k) && m == null; k = k.BaseType)
				m = k.GetMethods(All).Where(x => x.Name == name && !x.IsGenericMethodDefinition)
					.OrderByDescending(x => x.GetParameters().Length)
					.FirstOrDefault(x => argc < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == argc);
			return methodCache[(type, name, argc)] = m;
		}

		// Calls a message; exceptions are logged and swallowed, as Unity does.
		internal static void Call(object target, string name, object[] args = null, MethodInfo method = null)
		{
			method = method ?? FindMethod(target.GetType(), name, args == null ? 0 : -1);
			if (method == null) return;
			object[] pass = method.GetParameters().Length == 0 ? null : new[] { args?[0] };
			try { method.Invoke(target, pass); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		internal static bool SendMessage(GameObject go, string name, object value)
		{
			bool any = false;
			if (go.activeInHierarchy)
				foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (c.destroyed) continue;
					var m = FindMethod(c.GetType(), name, -1);
					if (m == null) continue;
					any = true;
					Call(c, name, new[] { value }, m);
				}
			return any;
		}

		// ---- creation ----
		static readonly HashSet<(GameObject go, Type type)> adding = new HashSet<(GameObject, Type)>();
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.destroyed || type == typeof(Transform) || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent failed: " + type.Name);
				return null;
			}
			// Required components first; a cycle (A needs B, B needs A) ends at the one being added.
			adding.Add((go, type));
			try
			{
				foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				{
					var t = req.m_Type0;
					if (t != null && go.GetComponent(t) == null && !adding.Any(a => a.go == go && t.IsAssignableFrom(a.type))) AddComponent(go, t);
				}
			}
			finally { adding.Remove((go, type)); }
			var comp = CreateComponent(go, type);
			Serializer.FillDefaults(comp, 0);
			if (loaded && go.activeInHierarchy) Activate(comp);
			return comp;
		}

		static Component CreateComponent(GameObject go, Type type)
		{
			Component comp;
			try { comp = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { throw e.InnerException ?? e; }
			comp.Attach(go);
			go.components.Add(comp);
			components.Add(comp);
			return comp;
		}

		internal static ScriptableObject CreateScriptable(Type type, Action<ScriptableObject> fill = null)
		{
			if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
			ScriptableObject so;
			try { so = (ScriptableObject)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { throw e.InnerException ?? e; }
			// No Awake or OnEnable is sent to the new instance. Unity calls both on a
			// ScriptableObject made by CreateInstance.
			Serializer.FillDefaults(so, 0);
			fill?.Invoke(so);
			return so;
		}

		// ---- activation ----
		static void Activate(Component c)
		{
			if (!(c is Behaviour b) || c.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				if (b is MonoBehaviour) Call(b, "Awake");
			}
			if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				if (b is MonoBehaviour) Call(b, "OnEnable");
			}
		}

		static void Deactivate(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			if (b is MonoBehaviour) Call(b, "OnDisable");
		}

		internal static void ActivateObject(GameObject go)
		{
			foreach (var c in go.components.ToList())
			{
				if (!go.activeInHierarchy) break;
				Activate(c);
			}
		}

		static void DeactivateObject(GameObject go)
		{
			foreach (var b in go.components.OfType<Behaviour>().ToList()) Deactivate(b);
			StopCoroutines(c => c.owner.gameObject == go);
		}

		internal static void Refresh(Behaviour b)
		{
			if (!loaded || b.destroyed || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Activate(b); else Deactivate(b);
		}

		static void ChangeHierarchy(GameObject root, Action change)
		{
			if (!loaded) { change(); return; }
			var before = new HashSet<GameObject>(Subtree(root).Where(g => g.activeInHierarchy));
			change();
			foreach (var g in Subtree(root).ToList())
			{
				bool now = g.activeInHierarchy, was = before.Contains(g);
				if (now && !was) ActivateObject(g);
				else if (was && !now) DeactivateObject(g);
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.destroyed || go.activeSelfValue == value) return;
			ChangeHierarchy(go, () => go.activeSelfValue = value);
		}

		internal static void SetParent(Transform t, Transform parent, bool worldPositionStays)
		{
			if (parent == t.parent || (parent != null && parent.IsChildOf(t))) return;
			ChangeHierarchy(t.gameObject, () => t.Reparent(parent, worldPositionStays));
		}

		// ---- the frame ----
		internal static void RunStarts()
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				if (b.live && !b.started && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		internal static void Broadcast(string message)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.live || !b.started || b.destroyed) continue;
				var m = FindMethod(b.GetType(), message, 0);
				if (m != null) Call(b, message, null, m);
			}
		}

		// ---- coroutines ----
		class Runner
		{
			public IEnumerator routine;
			public int resumeFrame;
			public double resumeTime;
			public bool endOfFrame;
		}
		static readonly Dictionary<Coroutine, Runner> runners = new Dictionary<Coroutine, Runner>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.destroyed || (loaded && !owner.gameObject.activeInHierarchy))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			var r = new Runner { routine = routine };
			runners[co] = r;
			coroutines.Add(co);
			Advance(co, r);
			return co;
		}

		static void Advance(Coroutine co, Runner r)
		{
			while (!co.done)
			{
				bool moved;
				try { moved = r.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.done) return;
				if (!moved)
				{
					Finish(co);
					// Coroutines waiting on this one go on at once.
					foreach (var waiter in coroutines.Where(x => x.waitingFor == co).ToList())
						if (runners.TryGetValue(waiter, out var wr)) Advance(waiter, wr);
					return;
				}
				object cur = r.routine.Current;
				co.waitingFor = cur;
				r.resumeFrame = Time.frameCount + 1;
				r.resumeTime = cur is WaitForSeconds w ? Time.timeExact + w.seconds - 1e-6 : 0;
				r.endOfFrame = cur is WaitForEndOfFrame;
				if (cur is Coroutine c && (c.done || c == co)) continue;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			co.waitingFor = null;
			coroutines.Remove(co);
			runners.Remove(co);
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done || !runners.TryGetValue(co, out var r)) continue;
				if (endOfFrame != r.endOfFrame) continue;
				if (!endOfFrame)
				{
					if (co.waitingFor is Coroutine c) { if (!c.done) continue; }
					else if (Time.frameCount < r.resumeFrame || Time.timeExact < r.resumeTime) continue;
				}
				Advance(co, r);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match) => StopCoroutines(c => c.owner == owner && match(c));
		static void StopCoroutines(Func<Coroutine, bool> match)
		{
			foreach (var co in coroutines.Where(match).ToList()) Finish(co);
		}

		// ---- destruction ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			pendingDestroy.Add((obj, t > 0 ? Time.timeExact + t - 1e-6 : double.NegativeInfinity));
		}

		internal static void RunDestroys()
		{
			foreach (var p in pendingDestroy.ToList())
				if (p.at <= Time.timeExact)
				{
					pendingDestroy.Remove(p);
					DestroyNow(p.obj);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			// Only GameObjects are destroyed. A component or a ScriptableObject passed to Destroy
			// is queued and then dropped without effect, while Unity removes or destroys it.
			if (!(obj is GameObject go) || go.destroyed) return;
			var all = Subtree(go).ToList();
			foreach (var g in all.Where(x => x.activeInHierarchy).ToList()) DeactivateObject(g);
			foreach (var g in all) StopCoroutines(c => c.owner.gameObject == g);
			foreach (var g in all)
				foreach (var m in g.components.OfType<MonoBehaviour>().Where(x => x.awoken && !x.destroyed).ToList()) Call(m, "OnDestroy");
			go.transform.parentTr?.children.Remove(go.transform);
			go.transform.parentTr = null;
			foreach (var g in all)
			{
				g.destroyed = true;
				foreach (var c in g.components) { c.destroyed = true; components.Remove(c); }
				objects.Remove(g);
			}
		}
	}
}
