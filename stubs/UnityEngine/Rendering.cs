// Stands in for Unity's Camera, Light, Renderer, Material, LineRenderer and TrailRenderer (state only, nothing is drawn); not the real engine.
using System;

namespace UnityEngine {
	public enum LightShadows { None = 0, Soft = 2 }

	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;
		public static Camera main {
			get {
				Camera first = null;
				foreach (var c in FindObjectsOfType<Camera>()) {
					if (!c.enabled) continue;
					if (c.gameObject.name == "Main Camera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
	}

	public class Light : Behaviour {
		public LightShadows shadows;
		public float intensity = 1f;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Material : Object {
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Behaviour {
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;
		public Material material {
			get {
				if (!ownMaterial) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); ownMaterial = true; }
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];
		public Color startColor = new Color(1f, 1f, 1f, 1f), endColor = new Color(1f, 1f, 1f, 1f);
		public int positionCount {
			get => positions.Length;
			set { var p = new Vector3[Mathf.Max(0, value)]; Array.Copy(positions, p, Mathf.Min(p.Length, positions.Length)); positions = p; }
		}
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) {
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			positions[index] = position;
		}
		public Vector3 GetPosition(int index) => positions[index];
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TrailRenderer : Renderer { }
}
