// Stand-in for UnityEngine's rendering parts: Camera, Renderer, Material, Shader, textures, fonts, meshes,
// TextMesh, GUIText, GUITexture, Light, RenderSettings, TrailRenderer, ParticleEmitter, Gizmos. They keep
// their state and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0 ? r.width / r.height : 1f; } }

		// The first enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> l = new List<Camera>();
				foreach (GameObject go in Engine.objects.ToArray())
				{
					if (go.destroyed || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) l.Add(c);
				}
				return l.ToArray();
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];
		bool instanced;

		// `material` gives this renderer its own copy of the shared material the first time, as Unity does.
		public Material material
		{
			get
			{
				if (mats.Length == 0) mats = new[] { new Material(Shader.Find("Diffuse")) };
				if (!instanced && mats[0] != null) { mats[0] = new Material(mats[0]) { name = mats[0].name + " (Instance)" }; instanced = true; }
				return mats[0];
			}
			set { sharedMaterial = value; instanced = true; }
		}
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; else mats = (Material[])mats.Clone(); mats[0] = value; instanced = false; }
		}
		internal override void Cloned() { mats = (Material[])mats.Clone(); instanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>
		/// Unity's Shader has no public constructor and its Find gives null for a name it does not
		/// know; here any name makes a shader, and each Find call makes a new object.
		/// </summary>
		public Shader(string name) { this.name = name; }
		// There are no shader files: Find returns a shader object carrying the name.
		public static Shader Find(string name) { return new Shader(name); }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public int renderQueue = 2000;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color c) { colors[propertyName] = c; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }
		internal override void ClonedAsset() { colors = new Dictionary<string, Color>(colors); }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	// Placeholder pictures: a size and a name; nothing is drawn.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
	}

	public class Font : Object
	{
		public Font() { }
	}

	// Text assets: the start program makes them with their text.
	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset() { content = ""; }
		public TextAsset(string text) { content = text ?? ""; }
		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		/// <summary>
		/// Empty here, while Unity's Optimize may reorder vertices and triangles, so the array
		/// order after this call can differ from Unity's.
		/// </summary>
		public void Optimize() { }
		internal override void ClonedAsset()
		{
			vertices = (Vector3[])vertices.Clone(); normals = (Vector3[])normals.Clone(); uv = (Vector2[])uv.Clone();
			uv2 = (Vector2[])uv2.Clone(); colors = (Color[])colors.Clone(); triangles = (int[])triangles.Clone();
		}
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		bool instanced;
		// `mesh` gives this filter its own copy of the shared mesh the first time, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (shared == null) { shared = new Mesh(); instanced = true; }
				if (!instanced) { shared = (Mesh)Object.Instantiate(shared); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		internal override void Cloned() { instanced = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox;
		internal static void Reset()
		{
			fog = false; fogMode = FogMode.ExponentialSquared; fogColor = Color.gray; fogDensity = 0.01f;
			fogStartDistance = 0; fogEndDistance = 300f; ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); skybox = null;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	// Keeps its emit switch (no particles are simulated or drawn).
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
