// Stand-in for Unity's renderers and assets: Renderer, SpriteRenderer, MeshRenderer, MeshFilter,
// Mesh, Material, Texture, Sprite, TextMesh (the engine is not available here; nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material instance;
		public Material material
		{
			get => instance ??= new Material();
			set => instance = value;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh meshValue;
		public Mesh mesh { get => meshValue ??= new Mesh(); set => meshValue = value; }
	}

	public enum MeshTopology { Triangles = 0 }

	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		public Mesh() { name = ""; }
		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])(value ?? new Vector3[0]).Clone(); }
		public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = (Vector2[])(value ?? new Vector2[0]).Clone(); }
		/// <summary>
		/// Indices are discarded, unlike Unity, which stores them in the mesh.
		/// </summary>
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { }
	}

	public class Material : Object
	{
		public Material() { name = "Material"; }
		public Texture mainTexture { get; set; }
		/// <summary>
		/// The value is dropped, unlike Unity, which sets the shader property.
		/// </summary>
		public void SetColor(string property, Color value) { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; }
		public Sprite(string name)
		{
			this.name = name;
			texture = new Texture2D { name = name };
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
