// Stand-in for the Unity engine: renderers, materials, shaders, meshes, sprites, fonts,
// lights, cameras, RenderSettings, Gizmos and StaticBatchingUtility. Nothing is drawn; each keeps the values it is given.
using System.Collections.Generic;

namespace UnityEngine {

public class Shader : Object {
	public static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();
	public static readonly HashSet<string> globalKeywords = new HashSet<string>();

	/// <summary>
	/// Any name gives a new Shader carrying that name in this stub, and two calls with one name
	/// give two distinct objects, unlike Unity, whose Shader.Find gives null for a shader it cannot
	/// find.
	/// </summary>
	public static Shader Find(string name) { return new Shader { name = name }; }
	public static void SetGlobalFloat(string name, float value) { globalFloats[name] = value; }
	public static void EnableKeyword(string keyword) { globalKeywords.Add(keyword); }
}

public class Material : Object {
	public Shader shader;
	internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
	internal Renderer instanceOf; // the renderer whose own copy this is (Renderer.material)

	public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
	public Material(Material source) {
		name = source.name; shader = source.shader;
		colors = new Dictionary<string, Color>(source.colors);
	}

	public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	public void SetColor(string name, Color value) { colors[name] = value; }
	public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : name == "_Color" ? Color.white : new Color(0, 0, 0, 0); }
}

public sealed class MaterialPropertyBlock {
	public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
	public void SetColor(string name, Color value) { colors[name] = value; }
}

public class Sprite : Object { }

public class Font : Object {
	public Font() { }
	public Font(string name) { this.name = name; }
}

public class Mesh : Object {
	public Vector3[] vertices = new Vector3[0];
	public Vector3[] normals = new Vector3[0];
	public Vector2[] uv = new Vector2[0];
	public int[] triangles = new int[0];

	public void Clear() {
		vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0];
	}
	public void RecalculateNormals() {
		var n = new Vector3[vertices.Length];
		for (int i = 0; i + 2 < triangles.Length; i += 3) {
			int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
			if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
			Vector3 f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
			n[a] += f; n[b] += f; n[c] += f;
		}
		for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
		normals = n;
	}
}

public class MeshFilter : Component {
	public Mesh sharedMesh;
	/// <summary>As Unity: the first read of mesh gives this filter its own copy of the shared mesh.</summary>
	public Mesh mesh {
		get {
			if (!ownMesh || sharedMesh == null) {
				var m = new Mesh();
				if (sharedMesh != null) {
					m.name = sharedMesh.name + " Instance";
					m.vertices = (Vector3[])sharedMesh.vertices.Clone(); m.normals = (Vector3[])sharedMesh.normals.Clone();
					m.uv = (Vector2[])sharedMesh.uv.Clone(); m.triangles = (int[])sharedMesh.triangles.Clone();
				}
				sharedMesh = m; ownMesh = true;
			}
			return sharedMesh;
		}
		set { sharedMesh = value; ownMesh = true; }
	}
	bool ownMesh;
}

public class Renderer : Component {
	public bool enabled = true;
	public string sortingLayerName = "Default";
	public int sortingOrder;
	Material[] shared = new Material[0];

	public Material sharedMaterial {
		get { return shared.Length > 0 ? shared[0] : null; }
		set { shared = shared.Length == 0 ? new Material[1] : (Material[])shared.Clone(); shared[0] = value; }
	}
	public Material[] sharedMaterials {
		get { return (Material[])shared.Clone(); }
		set { shared = value != null ? (Material[])value.Clone() : new Material[0]; }
	}
	/// <summary>As Unity: reading gives this renderer its own copies of its materials (once).</summary>
	public Material material {
		get { Own(); return shared[0]; }
		set { sharedMaterial = value; if (value != null) value.instanceOf = this; }
	}
	public Material[] materials {
		get { Own(); return (Material[])shared.Clone(); }
		set { sharedMaterials = value; foreach (var m in shared) if (m != null) m.instanceOf = this; }
	}
	void Own() {
		if (shared.Length == 0) shared = new Material[1];
		for (int i = 0; i < shared.Length; i++) {
			Material m = shared[i];
			if (m != null && ReferenceEquals(m.instanceOf, this)) continue;
			shared[i] = m == null ? new Material((Shader)null) : new Material(m) { name = m.name + " (Instance)" };
			shared[i].instanceOf = this;
		}
	}

	// Nothing is drawn, so the block changes nothing.
	public void SetPropertyBlock(MaterialPropertyBlock properties) { }
}

public class MeshRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer {
	public Mesh sharedMesh;
}

public class SpriteRenderer : Renderer {
	public Sprite sprite;
	public Color color = Color.white;
}

public class TrailRenderer : Renderer {
	public float time = 5;
}

public class LineRenderer : Renderer {
	public bool useWorldSpace = true;
	public Vector3[] positions = new Vector3[2];
	public float startWidth = 1, endWidth = 1;
	public Color startColor = Color.white, endColor = Color.white;

	public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
	public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
}

public class Light : Behaviour {
	public float intensity = 1, range = 10;
	public Color color = Color.white;
}

public class Camera : Behaviour {
	public bool orthographic;
	public float orthographicSize = 5, fieldOfView = 60;
	public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

	public float aspect { get { return (float)Screen.width / Screen.height; } }

	/// <summary>First live, enabled camera tagged "MainCamera".</summary>
	public static Camera main {
		get {
			foreach (var c in FindObjectsOfType<Camera>())
				if (c.enabled && c.CompareTag("MainCamera")) return c;
			return null;
		}
	}

	// Screen <-> world for a camera looking down +z (its rotation is not taken into account
	// beyond the position; the game's cameras look straight ahead).
	float HalfHeightAt(float distance) {
		return orthographic ? orthographicSize : distance * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
	}
	public Vector3 ScreenToWorldPoint(Vector3 p) {
		Vector3 c = transform.position;
		float h = HalfHeightAt(p.z);
		return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * h * aspect,
			c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
	}
}

public sealed class RenderSettings {
	public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	public static float ambientIntensity = 1;
}

public static class StaticBatchingUtility {
	/// <summary>
	/// Does nothing in this stub, whereas Unity combines the meshes under the root into static
	/// batches.
	/// </summary>
	public static void Combine(GameObject root) { }
}

public sealed class Gizmos {
	public static Color color = Color.white;
	/// <summary>
	/// Draws nothing in this stub, whereas Unity draws the wire cube in the scene view during gizmo
	/// drawing.
	/// </summary>
	public static void DrawWireCube(Vector3 center, Vector3 size) { }
}
}
