// Stand-in for Unity's serializer (the engine is not available here): the empty values it gives
// serialized fields, and asset field values read from JSON.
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
				if (IsEngineType(k)) break;  // engine components keep their own state
				foreach (var f in k.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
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

		// ---- JSON asset values: fields by name ----
		internal static void ApplyJson(object target, JsonElement json)
		{
			foreach (var p in json.EnumerateObject())
			{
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
			// Values for fields of UnityEngine.Object types are not resolved from JSON: the field
			// keeps its current value, whereas Unity asset files can reference other objects.
			Debug.LogWarning("asset value not supported for " + t.Name);
			return current;
		}
	}
}
