// Stand-in for Unity's serializer (the engine is not available here): the empty values it gives
// serialized fields, the field copy behind Instantiate, and asset field values read from JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serializer
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsEngineType(Type t) => t.Namespace == "UnityEngine";
		static bool IsBase(Type k) => k == typeof(object) || k == typeof(Object) || k == typeof(Component) || k == typeof(Behaviour) || k == typeof(MonoBehaviour) || k == typeof(ScriptableObject);

		// Fields Unity would serialize: public or [SerializeField], not static/readonly/[NonSerialized].
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type k = type; k != null && !IsBase(k); k = k.BaseType)
			{
				foreach (var f in k.GetFields(Fields))
				{
					if (IsEngineType(k)) { yield return f; continue; }  // engine components: all their state
					if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
				}
			}
		}

		static bool IsSerializableClass(Type t) =>
			t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !t.IsGenericTypeDefinition;

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		internal static void FillDefaults(object obj, int depth)
		{
			if (obj == null || depth > 7) return;
			foreach (var f in SerializedFields(obj.GetType()))
			{
				if (IsEngineType(f.DeclaringType) && f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				Type t = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null)
				{
					if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t)) v = Activator.CreateInstance(t);
					else if (t == typeof(string)) v = "";
					else if (t == typeof(AnimationCurve)) v = new AnimationCurve();
					else if (IsSerializableClass(t)) v = Activator.CreateInstance(t, true);
					else continue;
					f.SetValue(obj, v);
				}
				if (IsSerializableClass(t)) FillDefaults(v, depth + 1);
			}
		}

		// Copies the serialized fields of one object onto another, remapping references found in map.
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(from.GetType()))
				f.SetValue(to, Clone(f.GetValue(from), map, 0));
		}

		static object Clone(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Clone(a.GetValue(i), map, depth), i);
					return arr;
				case AnimationCurve c: return new AnimationCurve(c.keys);
			}
			Type t = v.GetType();
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) list.Add(Clone(e, map, depth));
				return list;
			}
			if (IsSerializableClass(t) && depth < 10)
			{
				object n = Activator.CreateInstance(t, true);
				foreach (var f in SerializedFields(t)) f.SetValue(n, Clone(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}

		// ---- JSON asset values: fields by name ----
		internal static void ApplyJson(object target, JsonElement json)
		{
			foreach (var p in json.EnumerateObject())
			{
				if (p.Name == "$type") continue;
				FieldInfo f = null;
				for (Type k = target.GetType(); k != null && f == null; k = k.BaseType) f = k.GetField(p.Name, Fields);
				if (f == null) { Debug.LogWarning("asset " + target.GetType().Name + " has no field " + p.Name); continue; }
				f.SetValue(target, FromJson(p.Value, f.FieldType, f.GetValue(target)));
			}
		}

		static object FromJson(JsonElement e, Type t, object current = null)
		{
			if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
				return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (t.IsArray)
			{
				var items = e.EnumerateArray().Select(x => FromJson(x, t.GetElementType())).ToList();
				var arr = Array.CreateInstance(t.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
				return arr;
			}
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in e.EnumerateArray()) list.Add(FromJson(x, t.GetGenericArguments()[0]));
				return list;
			}
			if (e.ValueKind == JsonValueKind.Object && !typeof(Object).IsAssignableFrom(t))
			{
				object n = current ?? Activator.CreateInstance(t, true);
				ApplyJson(n, e);
				return n;
			}
			Debug.LogWarning("asset value not supported for " + t.Name);
			return current;
		}
	}
}
