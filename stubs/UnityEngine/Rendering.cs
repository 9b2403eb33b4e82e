// Stand-in for the Unity engine (UnityEngine): renderers (OnBecameVisible/OnBecameInvisible when a camera starts or stops seeing them), materials, shaders, textures, lens flares, lightmaps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum LightmapsMode { Single = 0 }
	public enum ColorSpace { Gamma = 0 }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Shader s;
			if (!shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; shaders[name] = s; }
			return s;
		}
	}

	public class Material : Object
	{
		[SerializeField] Shader m_Shader;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Material() { }
		public Material(Shader shader) { m_Shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { CopyPropertiesFromMaterial(source); m_Shader = source.m_Shader; name = source.name; }

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		T Get<T>(string key, T def) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		public void CopyPropertiesFromMaterial(Material mat)
		{
			if (mat == null) return;
			foreach (KeyValuePair<string, object> kv in mat.props) props[kv.Key] = kv.Value;
		}
	}

	public class Texture : Object
	{
		[SerializeField] internal int m_Width = 64, m_Height = 64;
		public TextureWrapMode wrapMode;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

		static Color[] Filled(int n, Color c) { Color[] a = new Color[n]; for (int i = 0; i < n; i++) a[i] = c; return a; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		bool instanced;
		internal bool m_Seen;
		public int lightmapIndex = -1;
		public Vector4 lightmapTilingOffset = new Vector4(1f, 1f, 0f, 0f);

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public virtual Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal bool SeenBy(Camera[] cameras)
		{
			if (!m_Enabled) return false;
			Bounds b = bounds;
			foreach (Camera c in cameras)
				if ((c.cullingMask & (1 << gameObject.layer)) != 0 && c.Sees(b)) return true;
			return false;
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
				instanced = false;
			}
		}
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0) m_Materials = new Material[] { new Material(Shader.Find("Diffuse")) };
				Instance();
				return m_Materials[0];
			}
			set { sharedMaterial = value; instanced = true; }
		}
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null)
				{
					Material m = new Material(m_Materials[i]);
					m.name = m_Materials[i].name + " (Instance)";
					m_Materials[i] = m;
				}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	[Serializable]
	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
		public Texture2D lightmapNear;
	}

	public static class LightmapSettings
	{
		static LightmapData[] s_Lightmaps = new LightmapData[0];
		// As the engine does, the getter and setter copy the list: a change to what the getter
		// returned takes effect only when it is assigned back.
		public static LightmapData[] lightmaps
		{
			get { return Copy(s_Lightmaps); }
			set { s_Lightmaps = Copy(value); }
		}
		static LightmapData[] Copy(LightmapData[] list)
		{
			return Array.ConvertAll(list, d => new LightmapData { lightmapFar = d.lightmapFar, lightmapNear = d.lightmapNear });
		}
		public static LightmapsMode lightmapsMode = LightmapsMode.Single;
		public static ColorSpace bakedColorSpace = ColorSpace.Gamma;
	}
}
