// Stand-in for Unity's inspector and component attributes, plus the sub-namespaces the scripts
// import (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SocialPlatforms) — the engine is not available here.
using System;

namespace UnityEngine
{
	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
		public int order { get; set; }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Placeholder so that "using UnityEngine.UI;" compiles; nothing uses it.</summary>
	public static class UINamespace { }
}

namespace UnityEngine.EventSystems
{
	/// <summary>Placeholder so that "using UnityEngine.EventSystems;" compiles; nothing uses it.</summary>
	public static class EventSystemsNamespace { }
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Placeholder so that "using UnityEngine.SocialPlatforms;" compiles; nothing uses it.</summary>
	public static class SocialPlatformsNamespace { }
}
