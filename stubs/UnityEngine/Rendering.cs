// Stand-in for Unity's renderers and assets: Renderer, SpriteRenderer, MeshRenderer, MeshFilter,
// Mesh, Material, Shader, Texture, Sprite, TextMesh, Font (the engine is not available here; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		Material shared, instance;
		public Material sharedMaterial { get => instance ?? shared; set { shared = value; instance = null; } }
		public Material material
		{
			get => instance ??= shared != null ? new Material(shared) : new Material();
			set { shared = value; instance = value; }
		}
		public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => new[] { sharedMaterial }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh meshValue;
		public Mesh mesh { get => meshValue ??= new Mesh(); set => meshValue = value; }
		public Mesh sharedMesh { get => meshValue; set => meshValue = value; }
	}

	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];
		public MeshTopology topology { get; private set; }
		public Mesh() { name = ""; }
		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])(value ?? new Vector3[0]).Clone(); }
		public Vector3[] normals { get => (Vector3[])norms.Clone(); set => norms = (Vector3[])(value ?? new Vector3[0]).Clone(); }
		public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = (Vector2[])(value ?? new Vector2[0]).Clone(); }
		public Color[] colors { get => (Color[])cols.Clone(); set => cols = (Color[])(value ?? new Color[0]).Clone(); }
		public int[] triangles { get => (int[])tris.Clone(); set { tris = (int[])(value ?? new int[0]).Clone(); topology = MeshTopology.Triangles; } }
		public int vertexCount => verts.Length;
		public int subMeshCount => 1;
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { tris = (int[])indices.Clone(); this.topology = topology; }
		public int[] GetIndices(int submesh) => (int[])tris.Clone();
		public int[] GetTriangles(int submesh) => (int[])tris.Clone();
		public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
		public void SetTriangles(int[] t, int submesh) => triangles = t;
		public void SetUVs(int channel, List<Vector2> u) { if (channel == 0) uv = u.ToArray(); }
		public void Clear() { verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; cols = new Color[0]; tris = new int[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { norms = new Vector3[verts.Length]; for (int i = 0; i < norms.Length; i++) norms[i] = Vector3.back; }
		public void MarkDynamic() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader { get; set; }
		public Material() { name = "Material"; }
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? "Material"; }
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			shader = source.shader;
			foreach (var p in source.colors) colors[p.Key] = p.Value;
			foreach (var p in source.floats) floats[p.Key] = p.Value;
			foreach (var p in source.textures) textures[p.Key] = p.Value;
		}
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetColor(string property, Color value) => colors[property] = value;
		public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out var f) ? f : 0f;
		public void SetTexture(string property, Texture value) => textures[property] = value;
		public Texture GetTexture(string property) => textures.TryGetValue(property, out var t) ? t : null;
		public bool HasProperty(string property) => colors.ContainsKey(property) || floats.ContainsKey(property) || textures.ContainsKey(property);
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; }
		public Rect rect { get; }
		public float pixelsPerUnit { get; } = 100f;
		public Sprite(string name) : this(name, 100, 100) { }
		public Sprite(string name, int width, int height)
		{
			this.name = name;
			texture = new Texture2D(width, height) { name = name };
			rect = new Rect(0, 0, width, height);
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture.name, (int)rect.width, (int)rect.height);
	}

	public class Font : Object { }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public FontStyle fontStyle;
		public Font font;
	}
}
