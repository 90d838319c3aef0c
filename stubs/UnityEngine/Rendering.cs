// Stand-in for the Unity engine's rendering state (Renderer, MeshRenderer, MeshFilter, Mesh, Material, Shader,
// Texture, Texture2D, LineRenderer, GUIText, ParticleEmitter): what the scripts set and read, kept for real
// (materials per renderer, property stores, pixel buffers, world bounds); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader(string name) { this.name = name; }
		// Every name is known here: the first Find makes the shader, later ones return the same object.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			lock (found)
			{
				// Unity's Shader.Find returns null for a name with no shader behind it; this stub
				// never does so for a non-null name, so a misspelt name goes unnoticed here.
				if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader(name);
				return s;
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal Renderer owner;   // the renderer that made this instance through .material / .materials

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
			colors["_Color"] = Color.white;
		}
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
			foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
			foreach (var kv in source.scales) scales[kv.Key] = kv.Value;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		/// <summary>
		/// Unity asks the material's shader which properties it declares; this stub answers only
		/// for colors, textures and floats that have been set, plus _Color, which the Shader
		/// constructor sets. Offsets and scales are not counted.
		/// </summary>
		public bool HasProperty(string name) { return colors.ContainsKey(name) || textures.ContainsKey(name) || floats.ContainsKey(name); }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : new Color(0f, 0f, 0f, 0f); }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureScale(string name) { return scales.TryGetValue(name, out Vector2 v) ? v : new Vector2(1f, 1f); }
		public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
		public void SetFloat(string name, float value) { floats[name] = value; }

		internal override Object CloneAsset() { return new Material(this) { name = name + "(Clone)" }; }

		// The material every new renderer starts with (as Unity's Default-Material); made again after Engine.Reset.
		static Material defaultMaterial;
		static Material() { Engine.Resetting += () => defaultMaterial = null; }
		internal static Material Default
		{
			get { return defaultMaterial ?? (defaultMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" }); }
		}
	}

	public class Renderer : Component
	{
		internal Material[] shared = { Material.Default };
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unity's isVisible is true only while some camera renders the object; this stub has no
		/// cameras, so any enabled renderer on an active object counts as visible.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value == null ? new Material[0] : (Material[])value.Clone(); } }
		// First access copies the shared material into this renderer's own instance, as Unity does.
		public Material material
		{
			get { return shared.Length > 0 ? Own(0) : null; }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get { for (int i = 0; i < shared.Length; i++) Own(i); return (Material[])shared.Clone(); }
			set { sharedMaterials = value; }
		}
		Material Own(int i)
		{
			Material m = shared[i];
			if (m == null || m.owner == this) return m;
			var inst = new Material(m) { owner = this };
			if (!inst.name.EndsWith(" (Instance)")) inst.name += " (Instance)";
			return shared[i] = inst;
		}

		// The world box around the local bounds (the MeshFilter's mesh, or the unit box) through position, rotation, scale.
		public Bounds bounds { get { return gameObject == null ? new Bounds() : WorldBounds(); } }
		internal virtual Bounds WorldBounds() { return ToWorld(LocalBounds(), transform.localToWorldMatrix); }
		internal virtual Bounds LocalBounds()
		{
			MeshFilter mf = gameObject.GetComponent<MeshFilter>();
			Mesh mesh = mf != null ? mf.sharedMesh : null;
			return mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
		}
		internal static Bounds ToWorld(Bounds local, Matrix4x4 m)
		{
			Vector3 lo = local.min, hi = local.max;
			var b = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
			return b;
		}

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var r = (Renderer)clone;
			r.shared = (Material[])shared.Clone();   // the clone's .material makes its own copy on first use
			r.enabled = enabled;
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Mesh() { name = ""; }
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); } }
		public int vertexCount { get { return verts.Length; } }
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Bounds bounds { get; set; }
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) b.Encapsulate(v);
			bounds = b;
		}
		internal override Object CloneAsset()
		{
			return new Mesh { name = name + "(Clone)", verts = (Vector3[])verts.Clone(), triangles = (int[])triangles.Clone(), uv = (Vector2[])uv.Clone(), bounds = bounds };
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh meshShared;
		bool own;
		public Mesh sharedMesh { get { return meshShared; } set { meshShared = value; own = false; } }
		// First access copies the shared mesh into this filter's own instance, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (meshShared != null && !own) { meshShared = (Mesh)meshShared.CloneAsset(); meshShared.name = meshShared.name.Replace("(Clone)", " Instance"); own = true; }
				return meshShared;
			}
			set { meshShared = value; own = true; }
		}
		internal override void CopyTo(Component clone, Func<object, object> map) { ((MeshFilter)clone).meshShared = meshShared; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	public sealed class Texture2D : Texture
	{
		int w, h;
		Color32[] px;
		internal byte[] imageBytes;   // the bytes last given to LoadImage
		public TextureFormat format { get; private set; }
		public int mipmapCount { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			name = "";
			Init(width, height, format, mipmap);
			// A new texture holds Unity's untouched grey (205, 205, 205, 205).
			Fill(new Color32(205, 205, 205, 205));
		}
		void Init(int width, int height, TextureFormat fmt, bool mipmap)
		{
			if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must be positive");
			w = width; h = height; format = fmt;
			mipmapCount = mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(w, h)), 2)) : 1;
			px = new Color32[w * h];
		}
		void Fill(Color32 c) { for (int i = 0; i < px.Length; i++) px[i] = Store(c); }

		public override int width { get { return w; } set { throw new InvalidOperationException("Texture2D.width is read-only; use Resize"); } }
		public override int height { get { return h; } set { throw new InvalidOperationException("Texture2D.height is read-only; use Resize"); } }

		// Out-of-range coordinates repeat or clamp by wrapMode, for reads and writes alike, as in Unity.
		int Index(int x, int y)
		{
			if (w == 0 || h == 0) return -1;
			if (wrapMode == TextureWrapMode.Repeat) { x = ((x % w) + w) % w; y = ((y % h) + h) % h; }
			else { x = Math.Min(Math.Max(x, 0), w - 1); y = Math.Min(Math.Max(y, 0), h - 1); }
			return y * w + x;
		}
		Color32 Store(Color32 c)
		{
			switch (format)
			{
				case TextureFormat.RGB24: c.a = 255; break;
				case TextureFormat.Alpha8: c.r = c.g = c.b = 255; break;
			}
			return c;
		}

		public Color GetPixel(int x, int y) { int i = Index(x, y); return i < 0 ? Color.clear : (Color)px[i]; }
		public void SetPixel(int x, int y, Color color) { int i = Index(x, y); if (i >= 0) px[i] = Store(color); }
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * w - 0.5f, fy = v * h - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color b = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.LerpUnclamped(a, b, ty);
		}
		public Color[] GetPixels() { return px.Select(c => (Color)c).ToArray(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != px.Length) throw new ArgumentException("Array size must be at least width*height");
			for (int i = 0; i < px.Length; i++) px[i] = Store(colors[i]);
		}
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least blockWidth*blockHeight");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public Color32[] GetPixels32() { return (Color32[])px.Clone(); }
		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != px.Length) throw new ArgumentException("Array size must be at least width*height");
			for (int i = 0; i < px.Length; i++) px[i] = Store(colors[i]);
		}
		public void Apply() { Apply(true, false); }
		public void Apply(bool updateMipmaps) { Apply(updateMipmaps, false); }
		/// <summary>
		/// Empty here. Unity uploads the pixels here and can rebuild mipmaps, and
		/// makeNoLongerReadable makes later pixel reads fail. In this stub reads always see the
		/// latest SetPixel calls, and both flags are ignored.
		/// </summary>
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height) { return Resize(width, height, format, mipmapCount > 1); }
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { Init(width, height, format, hasMipMap); return true; }

		// Copies a screen area into the texture. Nothing is rendered here, so the screen is mid grey.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			var screenGrey = new Color(0.5f, 0.5f, 0.5f, 1f);
			int sx0 = Math.Max(0, (int)source.x), sy0 = Math.Max(0, (int)source.y);
			int sx1 = Math.Min(Screen.width, (int)(source.x + source.width)), sy1 = Math.Min(Screen.height, (int)(source.y + source.height));
			for (int sy = sy0; sy < sy1; sy++)
				for (int sx = sx0; sx < sx1; sx++)
				{
					int x = destX + sx - (int)source.x, y = destY + sy - (int)source.y;
					if (x >= 0 && x < w && y >= 0 && y < h) px[y * w + x] = Store(screenGrey);
				}
		}

		// Encoding is this stand-in's own lossless format, not real PNG/JPEG: the magic "UTEX", a kind byte
		// ('P' or 'J'), width and height (int32 little-endian), then width*height RGBA bytes. LoadImage reads it back.
		public byte[] EncodeToPNG() { return Encode((byte)'P'); }
		public byte[] EncodeToJPG() { return Encode((byte)'J'); }
		/// <summary>
		/// quality is ignored, so every quality gives the same bytes as EncodeToJPG().
		/// </summary>
		public byte[] EncodeToJPG(int quality) { return Encode((byte)'J'); }
		byte[] Encode(byte kind)
		{
			var b = new byte[13 + px.Length * 4];
			b[0] = (byte)'U'; b[1] = (byte)'T'; b[2] = (byte)'E'; b[3] = (byte)'X'; b[4] = kind;
			BitConverter.GetBytes(w).CopyTo(b, 5); BitConverter.GetBytes(h).CopyTo(b, 9);
			for (int i = 0; i < px.Length; i++)
			{
				b[13 + i * 4] = px[i].r; b[14 + i * 4] = px[i].g; b[15 + i * 4] = px[i].b; b[16 + i * 4] = px[i].a;
			}
			return b;
		}

		// Takes PNG, JPEG or this stand-in's own encoding. PNG and JPEG give their header's size filled white
		// (their pixels are not decoded); the own encoding gives back its pixels. Anything else: false, unchanged.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 4) return false;
			if (data.Length >= 13 && data[0] == 'U' && data[1] == 'T' && data[2] == 'E' && data[3] == 'X')
			{
				int ww = BitConverter.ToInt32(data, 5), hh = BitConverter.ToInt32(data, 9);
				if (ww < 0 || hh < 0 || data.Length < 13 + (long)ww * hh * 4) return false;
				Init(ww, hh, data[4] == 'J' ? TextureFormat.RGB24 : TextureFormat.RGBA32, mipmapCount > 1);
				for (int i = 0; i < px.Length; i++) px[i] = Store(new Color32(data[13 + i * 4], data[14 + i * 4], data[15 + i * 4], data[16 + i * 4]));
			}
			else if (PngSize(data, out int pw, out int ph)) { Init(pw, ph, TextureFormat.RGBA32, mipmapCount > 1); Fill(new Color32(255, 255, 255, 255)); }
			else if (JpegSize(data, out int jw, out int jh)) { Init(jw, jh, TextureFormat.RGB24, mipmapCount > 1); Fill(new Color32(255, 255, 255, 255)); }
			else return false;
			imageBytes = (byte[])data.Clone();
			return true;
		}
		static int Be32(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
		static bool PngSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (d.Length < 24 || !d.Take(8).SequenceEqual(sig) || d[12] != 'I' || d[13] != 'H' || d[14] != 'D' || d[15] != 'R') return false;
			width = Be32(d, 16); height = Be32(d, 20);
			return width > 0 && height > 0;
		}
		static bool JpegSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			int i = 2;
			while (i + 9 < d.Length)
			{
				if (d[i] != 0xFF) { i++; continue; }
				byte marker = d[i + 1];
				if (marker == 0xFF) { i++; continue; }
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
				int len = d[i + 2] << 8 | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = d[i + 5] << 8 | d[i + 6];
					width = d[i + 7] << 8 | d[i + 8];
					return width > 0 && height > 0;
				}
				i += 2 + len;
			}
			return false;
		}

		internal override Object CloneAsset()
		{
			var t = new Texture2D(0, 0, format, mipmapCount > 1) { name = name + "(Clone)", wrapMode = wrapMode, filterMode = filterMode, anisoLevel = anisoLevel };
			t.Init(w, h, format, mipmapCount > 1);
			t.px = (Color32[])px.Clone();
			t.imageBytes = imageBytes;
			return t;
		}
	}

	public sealed class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3>();
		public bool useWorldSpace { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public int positionCount
		{
			get { return points.Count; }
			set
			{
				int n = Math.Max(0, value);
				if (n < points.Count) points.RemoveRange(n, points.Count - n);
				while (points.Count < n) points.Add(Vector3.zero);
			}
		}
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Count) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			points[index] = position;
		}
		public Vector3 GetPosition(int index) { return index >= 0 && index < points.Count ? points[index] : Vector3.zero; }
		public void SetPositions(Vector3[] positions) { positionCount = positions.Length; for (int i = 0; i < positions.Length; i++) points[i] = positions[i]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

		internal override Bounds LocalBounds()
		{
			if (points.Count == 0) return new Bounds();
			var b = new Bounds(points[0], Vector3.zero);
			foreach (Vector3 p in points) b.Encapsulate(p);
			return b;
		}
		internal override Bounds WorldBounds() { return useWorldSpace ? LocalBounds() : base.WorldBounds(); }
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			base.CopyTo(clone, map);
			var l = (LineRenderer)clone;
			l.points.AddRange(points);
			l.useWorldSpace = useWorldSpace; l.startWidth = startWidth; l.endWidth = endWidth; l.startColor = startColor; l.endColor = endColor;
		}
	}

	public sealed class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var g = (GUIText)clone; g.text = text; g.color = color; g.fontSize = fontSize;
		}
	}

	public sealed class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public Vector3 rndVelocity { get; set; }
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var p = (ParticleEmitter)clone; p.enabled = enabled; p.emit = emit; p.minEnergy = minEnergy; p.maxEnergy = maxEnergy; p.rndVelocity = rndVelocity;
		}
	}
}
