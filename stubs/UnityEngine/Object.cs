// Stand-in for Unity's Object, GameObject, Component and Transform (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver = 1 }

	public class Object
	{
		static int lastId;
		readonly int instanceId = ++lastId;
		internal bool destroyed;
		string objName;
		public virtual string name { get => objName ?? ""; set => objName = value; }
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
		public override int GetHashCode() => instanceId;

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static void DestroyObject(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		/// <summary>
		/// Does nothing, unlike Unity, which keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.FindObjects(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindObjects(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		readonly Transform tr;
		public string tag { get; set; } = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.Attach(this);
			this.components.Add(tr);
			Engine.Register(this);
		}

		public Transform transform => tr;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => !destroyed && activeSelfValue && (tr.parent is null || tr.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => Engine.SetActive(this, value);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.AddComponent(this, type);

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.InChildren(this, typeof(T), includeInactive).Cast<T>().ToArray();

		/// <summary>
		/// The options argument is ignored, while Unity uses it to decide whether a missing
		/// receiver is an error.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value);

		public static GameObject Find(string name) => Engine.Find(name);
		/// <summary>
		/// Any string is accepted, and a tag nobody uses gives null, whereas Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal void Attach(GameObject go) { owner = go; }
		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name => owner?.name ?? "";
		public string tag => owner.tag;
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Vector3 position
		{
			get => parentTr is null ? localPos : parentTr.TransformPoint(localPos);
			set => localPos = parentTr is null ? value : parentTr.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTr is null ? localRot : parentTr.rotation * localRot;
			set => localRot = parentTr is null ? value : Quaternion.Inverse(parentTr.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentTr is null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl);
		public Vector3 forward { get => rotation * Vector3.forward; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTr is null ? v : parentTr.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(parentTr is null)) p = parentTr.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformVector(Vector3 v) => InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);

		public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
		public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);
		public void Translate(Vector3 t) => position += TransformDirection(t);

		public Transform parent { get => parentTr; set => SetParent(value, true); }
		public void SetParent(Transform newParent, bool worldPositionStays) => Engine.SetParent(this, newParent, worldPositionStays);
		internal void Reparent(Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position, s = lossyScale; Quaternion r = rotation;
			parentTr?.children.Remove(this);
			parentTr = newParent;
			newParent?.children.Add(this);
			if (!worldPositionStays) return;
			position = p; rotation = r;
			if (newParent != null) { Vector3 ps = newParent.lossyScale; localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z)); }
			else localScl = s;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public bool IsChildOf(Transform p) { for (Transform t = this; !(t is null); t = t.parentTr) if (t == p) return true; return false; }
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
