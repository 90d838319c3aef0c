// Stand-in for the Unity engine's networking and devices: WWW and WWWForm (real HTTP through one shared
// HttpClient, file:// reads, the download cache of LoadFromCacheOrDownload), AssetBundle holding the bytes,
// Caching, WebCamTexture with no camera unless the host adds one (Engine.AddWebCam), and AndroidJavaClass /
// AndroidJavaObject, which only log their calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		// The body: application/x-www-form-urlencoded, spaces as '+', UTF-8.
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Escape(f.Key) + "=" + Escape(f.Value)))); }
		}
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
		static string Escape(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static readonly TimeSpan FrameWait = TimeSpan.FromSeconds(30);
		readonly Task work;
		readonly int startFrame;
		bool waited;
		byte[] body = new byte[0];
		string failure;
		volatile float fraction;
		AssetBundle bundle;

		public string url { get; }

		public WWW(string url) : this(url, null, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null, null) { }
		WWW(string url, byte[] post, Dictionary<string, string> headers, string cacheFile)
		{
			this.url = url;
			startFrame = Time.frameCount;
			work = Task.Run(() => Fetch(post, headers, cacheFile));
		}

		// LoadFromCacheOrDownload keeps each download in a folder of its own, as Unity's cache does:
		// persistentDataPath/UnityCache/Shared/<escaped url>_<version>/__data;
		// the first call downloads and writes the file, later calls with the same version read it.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, null, null, Caching.FileFor(url, version));
		}

		async Task Fetch(byte[] post, Dictionary<string, string> headers, string cacheFile)
		{
			try
			{
				if (cacheFile != null && File.Exists(cacheFile)) { body = File.ReadAllBytes(cacheFile); return; }
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring("file://".Length));
					body = File.ReadAllBytes(path);
				}
				else
				{
					using var req = new HttpRequestMessage(post != null ? HttpMethod.Post : HttpMethod.Get, url);
					if (post != null)
					{
						req.Content = new ByteArrayContent(post);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
						foreach (var h in headers)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					using HttpResponseMessage res = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
					long total = res.Content.Headers.ContentLength ?? -1;
					using (Stream s = await res.Content.ReadAsStreamAsync().ConfigureAwait(false))
					using (var ms = new MemoryStream())
					{
						var buf = new byte[16384];
						int n;
						while ((n = await s.ReadAsync(buf, 0, buf.Length).ConfigureAwait(false)) > 0)
						{
							ms.Write(buf, 0, n);
							if (total > 0) fraction = Math.Min(0.99f, (float)ms.Length / total);
						}
						body = ms.ToArray();
					}
					if (!res.IsSuccessStatusCode) { failure = (int)res.StatusCode + " " + res.ReasonPhrase; return; }
				}
				if (cacheFile != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
					File.WriteAllBytes(cacheFile, body);
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		// Never in the request's own frame; from the next frame on, true once the response has arrived, and the first
		// look waits for it (up to 30 s), so `yield return www` resumes on the next frame whatever the wall clock does.
		public bool isDone
		{
			get
			{
				if (Time.frameCount == startFrame) return false;
				if (!waited && !work.IsCompleted)
				{
					waited = true;
					// Blocks the calling thread for up to FrameWait on the first look after the
					// request's frame; Unity's isDone returns at once and never waits for the
					// download.
					try { work.Wait(FrameWait); } catch (AggregateException) { }
				}
				return work.IsCompleted;
			}
		}
		public float progress { get { return isDone ? 1f : fraction; } }
		/// <summary>
		/// Jumps from 0 to 1 when the request is done, with no partial upload progress in between.
		/// </summary>
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		/// <summary>
		/// Stays 0 until the request is done, whereas Unity's count grows as the data arrives.
		/// </summary>
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		// A new texture each time, from the downloaded image; data that is no image gives Unity's 8×8 stand-in.
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				// Fills a plain red square; Unity's fallback texture for data it cannot decode
				// shows a question mark.
				if (!t.LoadImage(bytes)) { t.Resize(8, 8); for (int y = 0; y < 8; y++) for (int x = 0; x < 8; x++) t.SetPixel(x, y, Color.red); }
				return t;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || failure != null) return null;
				return bundle ?? (bundle = new AssetBundle(body) { name = Path.GetFileName(url.Split('?')[0]) });
			}
		}
		/// <summary>
		/// Only drops the held bytes and lets the request task run on; Unity's Dispose also aborts
		/// a download still in progress.
		/// </summary>
		public void Dispose() { body = new byte[0]; }
	}

	public sealed class AssetBundle : Object
	{
		internal AssetBundle(byte[] bytes) { this.bytes = bytes; }
		// The downloaded data (not in Unity's API; nothing is unpacked here).
		public byte[] bytes { get; private set; }
		/// <summary>
		/// Ignores unloadAllLoadedObjects, as no assets are ever loaded out of the bundle here.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { bytes = new byte[0]; destroyed = true; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		static string Folder { get { return Path.Combine(Application.persistentDataPath, "UnityCache", "Shared"); } }
		internal static string FileFor(string url, int version)
		{
			string escaped = Uri.EscapeDataString(url ?? "");
			if (escaped.Length > 180) escaped = escaped.Substring(0, 100) + "-" + Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(url))).Substring(0, 32);
			return Path.Combine(Folder, escaped + "_" + version, "__data");
		}
		public static bool IsVersionCached(string url, int version) { return File.Exists(FileFor(url, version)); }
		public static bool CleanCache()
		{
			string root = Path.Combine(Application.persistentDataPath, "UnityCache");
			try { if (Directory.Exists(root)) Directory.Delete(root, true); return true; }
			catch (IOException) { return false; }
		}
	}

	public struct WebCamDevice
	{
		internal WebCamDevice(string name, bool front) { this.name = name; isFrontFacing = front; }
		public string name { get; }
		public bool isFrontFacing { get; }
	}

	public static partial class Engine
	{
		/// <summary>Adds a camera device to WebCamTexture.devices (there is none otherwise); cleared by Reset.</summary>
		public static void AddWebCam(string name, bool frontFacing) { WebCams.List.Add(new WebCamDevice(name, frontFacing)); }
	}

	internal static class WebCams
	{
		internal static readonly List<WebCamDevice> List = new List<WebCamDevice>();
		static WebCams() { Engine.Resetting += () => List.Clear(); }
	}

	public sealed class WebCamTexture : Texture
	{
		readonly int requestedWidth, requestedHeight;
		public WebCamTexture() : this("", 0, 0, 0) { }
		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			this.deviceName = deviceName ?? "";
			this.requestedWidth = requestedWidth; this.requestedHeight = requestedHeight; this.requestedFPS = requestedFPS;
			name = "";
		}
		public static WebCamDevice[] devices { get { return WebCams.List.ToArray(); } }
		public string deviceName { get; set; }
		public float requestedFPS { get; set; }
		public bool isPlaying { get; private set; }
		// Unity reports 16×16 until the camera delivers frames.
		public override int width { get { return isPlaying ? (requestedWidth > 0 ? requestedWidth : 640) : 16; } set { } }
		public override int height { get { return isPlaying ? (requestedHeight > 0 ? requestedHeight : 480) : 16; } set { } }

		public void Play()
		{
			List<WebCamDevice> list = WebCams.List;
			bool found = deviceName == "" ? list.Count > 0 : list.Any(d => d.name == deviceName);
			if (!found) { Debug.LogError("Cannot start web camera: no device" + (deviceName == "" ? "" : " named '" + deviceName + "'")); return; }
			if (deviceName == "") deviceName = list[0].name;
			isPlaying = true;
		}
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		// The frame: a plain mid-grey picture.
		public Color[] GetPixels() { return Enumerable.Repeat(new Color(0.5f, 0.5f, 0.5f, 1f), width * height).ToArray(); }
		public Color GetPixel(int x, int y) { return new Color(0.5f, 0.5f, 0.5f, 1f); }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("AndroidJavaObject new " + className + "(" + Args(args) + ")");
		}
		internal AndroidJavaObject(string className, bool quiet) { this.className = className; }
		internal static string Args(object[] args) { return args == null ? "" : string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())); }
		void Log(string what, string member, object[] args) { Debug.Log("AndroidJava " + className + "." + what + " " + member + "(" + Args(args) + ")"); }

		public void Call(string methodName, params object[] args) { Log("Call", methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Log("Call", methodName, args); return Default<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Log("CallStatic", methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Log("CallStatic", methodName, args); return Default<T>(methodName); }
		public T Get<T>(string fieldName) { Log("Get", fieldName, null); return Default<T>(fieldName); }
		public void Set<T>(string fieldName, T val) { Log("Set", fieldName, new object[] { val }); }
		public T GetStatic<T>(string fieldName) { Log("GetStatic", fieldName, null); return Default<T>(fieldName); }
		public void SetStatic<T>(string fieldName, T val) { Log("SetStatic", fieldName, new object[] { val }); }
		// A Java object result is a new logging object named after the member, so call chains go on.
		static T Default<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member, true);
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(member, true);
			// Every other result type gives its default value, null for a string and 0 for a
			// number, since no Java code runs behind these calls.
			return default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { Debug.Log("AndroidJavaClass " + className); }
		internal AndroidJavaClass(string className, bool quiet) : base(className, quiet) { }
	}
}
