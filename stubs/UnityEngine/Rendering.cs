// Stand-in for the game engine's rendering, sound and terrain (Unity), with no renderer: cameras
// count their renders and call the render messages, materials keep their properties, renderers
// give out their own material copies as the engine does, sounds record what they play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Draws nothing in this stub; the engine works out the normals from the vertices and
	/// triangles.
	/// </summary>
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class RenderTexture : Texture
	{
		public int width, height, depth;
		public bool isPowerOfTwo, isCubemap;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			properties = new Dictionary<string, object>(source.properties);
		}
		public bool HasProperty(string property) => properties.ContainsKey(property);
		public void SetTexture(string property, Texture texture) { properties[property] = texture; }
		public Texture GetTexture(string property) => properties.TryGetValue(property, out object t) ? t as Texture : null;
		public void SetFloat(string property, float value) { properties[property] = value; }
		public float GetFloat(string property) => properties.TryGetValue(property, out object v) && v is float f ? f : 0;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public bool useLightProbes = true;
		Material[] shared = new Material[0];
		bool instanced;

		public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])value.Clone(); instanced = false; } }

		// The first use gives this renderer its own copies, named "<name> (Instance)".
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					for (int i = 0; i < shared.Length; i++)
						shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); instanced = true; }
		}
		public Material material
		{
			get => shared.Length > 0 ? materials[0] : null;
			set
			{
				if (shared.Length == 0) shared = new Material[1];
				shared[0] = value;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public int renders;
		public int faceMask;

		/// <summary>
		/// Draws nothing in this stub, unlike the engine, which renders the view. It only counts
		/// the call and sends OnPreRender and OnPostRender to the camera's object.
		/// </summary>
		public void Render()
		{
			renders++;
			gameObject.SendMessage("OnPreRender");
			gameObject.SendMessage("OnPostRender");
		}

		/// <summary>
		/// Draws nothing and returns true for any texture, unlike the engine, which renders the
		/// faces chosen by faceMask into the cubemap. Only the count and the mask are kept.
		/// </summary>
		public bool RenderToCubemap(RenderTexture cubemap, int faceMask)
		{
			renders++;
			this.faceMask = faceMask;
			return true;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1, startSpeed = 5, emissionRate = 10;
		public Color startColor = Color.white;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
		public List<(AudioClip clip, float volumeScale)> played = new List<(AudioClip, float)>();
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add((clip, volumeScale)); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(1000, 600, 1000);
		public int alphamapResolution = 16;
		float[,,] alphamaps;

		public int alphamapWidth => alphamapResolution;
		public int alphamapHeight => alphamapResolution;
		public int alphamapLayers => alphamaps == null ? 0 : alphamaps.GetLength(2);

		// Indexed [y, x, layer], as in the engine.
		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			float[,,] part = new float[height, width, alphamapLayers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < alphamapLayers; l++)
						part[j, i, l] = alphamaps[y + j, x + i, l];
			return part;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			// The layer count here comes from the first map set; the engine takes it from the
			// terrain's layers.
			if (alphamaps == null) alphamaps = new float[alphamapResolution, alphamapResolution, map.GetLength(2)];
			for (int j = 0; j < map.GetLength(0); j++)
				for (int i = 0; i < map.GetLength(1); i++)
					for (int l = 0; l < map.GetLength(2); l++)
						alphamaps[y + j, x + i, l] = map[j, i, l];
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.SceneManagement
{
	// The game names this namespace; none of its types are used.
	static class SceneManagementNamespace { }
}

namespace UnityEngine.Networking
{
	// The game names this namespace; none of its types are used.
	static class NetworkingNamespace { }
}
