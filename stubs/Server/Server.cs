// Stand-in for the game's web server: the API that World.url_ApiBase names (version check, login, episode list,
// purchase, download-complete and English-level reports, password change and reset, the platform's withdrawal),
// answered by an HttpListener,
// and the asset-bundle host that World.url_BundleBase names (the episode bundles, fetched by WWW and by the raw
// socket of de.cs), answered by a TcpListener speaking plain HTTP/1.1. Both listen on 127.0.0.1 on free ports.
// It answers from its own small data, in the JSON shapes Controller_WebData parses. A user's purchase flag is
// unpaid unless a purchase call in this run sets it. Tests start and stop it themselves.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
	public sealed class GameServer : IDisposable
	{
		public class Episode
		{
			public int ScheduleId;
			public string Name;
			public int Version = 1;
			public bool Enabled = true;
			public bool Free;
			public string EnglishName;
			public int EnglishVersion = 1;
			public string EnglishLevel = "lvl1";
		}

		// The server's data. Tests may change it before the calls they make.
		public string LatestVersion = "1.0.1";
		public bool ForcedUpdate;
		public readonly Dictionary<string, string> Accounts = new Dictionary<string, string> { { "kid@example.com", "1234" } };
		public string EnglishLevelOfUsers = "lvl1";
		public readonly List<Episode> Episodes = new List<Episode>
		{
			new Episode { ScheduleId = 1, Name = "tutorial", Free = true },
			new Episode { ScheduleId = 2, Name = "episode001", Free = true, EnglishName = "episode_e101_w1" },
			new Episode { ScheduleId = 3, Name = "episode002", Version = 2, EnglishName = "episode_e201_w1", EnglishLevel = "lvl2" },
			new Episode { ScheduleId = 4, Name = "episode003", Enabled = false },
		};
		// user_next_episode: (category_gb, unity_path, level_order_no)
		public readonly List<string[]> NextEpisodes = new List<string[]> { new[] { "lvl1", "episode_e101_w2", "3" } };

		// What the calls of this run left behind.
		public readonly HashSet<int> Purchased = new HashSet<int>();
		public readonly List<string> DownloadsCompleted = new List<string>();
		public readonly List<string> Requests = new List<string>();

		public string ApiBase { get; private set; }
		public string BundleBase { get; private set; }

		readonly HttpListener http = new HttpListener();
		readonly TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
		readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
		readonly object gate = new object();

		public static GameServer Start()
		{
			var server = new GameServer();
			server.tcp.Start();
			server.BundleBase = "http://127.0.0.1:" + ((IPEndPoint)server.tcp.LocalEndpoint).Port + "/AssetBundles/";
			for (int attempt = 0; ; attempt++)
			{
				int port = FreePort();
				server.http.Prefixes.Clear();
				server.http.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try { server.http.Start(); server.ApiBase = "http://127.0.0.1:" + port + "/api/"; break; }
				catch (HttpListenerException) when (attempt < 5) { }
			}
			Task.Run(server.ServeApi);
			Task.Run(server.ServeFiles);
			return server;
		}

		public void Dispose()
		{
			try { http.Stop(); http.Close(); } catch (ObjectDisposedException) { }
			tcp.Stop();
		}

		public int RequestCount(string part) { lock (gate) return Requests.Count(r => r.Contains(part)); }

		// A bundle file's bytes: names the episode and its version.
		public static byte[] BundleBytes(string name, int version)
		{
			return Encoding.ASCII.GetBytes("UnityFS stand-in bundle " + name + " version " + version + "\n" + new string('#', 5000));
		}

		static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		// ---- API ----
		async Task ServeApi()
		{
			while (http.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await http.GetContextAsync(); }
				catch (Exception) { return; }
				try { Answer(ctx); }
				catch (Exception e) { Write(ctx.Response, 500, Encoding.UTF8.GetBytes(e.Message)); }
			}
		}

		void Answer(HttpListenerContext ctx)
		{
			HttpListenerRequest req = ctx.Request;
			string call = req.Url.AbsolutePath.StartsWith("/api/") ? req.Url.AbsolutePath.Substring(5) : req.Url.AbsolutePath;
			NameValueCollection args = new NameValueCollection(req.QueryString);
			if (req.HasEntityBody)
			{
				string body;
				using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
				args.Add(Form(body, req.ContentType));
			}
			object reply;
			lock (gate)
			{
				Requests.Add(req.HttpMethod + " " + req.Url.PathAndQuery);
				reply = Reply(call, args);
			}
			if (reply == null) { Write(ctx.Response, 404, Encoding.UTF8.GetBytes("not found")); return; }
			ctx.Response.ContentType = "application/json";
			Write(ctx.Response, 200, JsonSerializer.SerializeToUtf8Bytes(reply));
		}

		object Reply(string call, NameValueCollection a)
		{
			switch (call)
			{
				case "solverel.app.getInfo":
					return Success(new Dictionary<string, object> { { "lastest_ver", LatestVersion }, { "forced_update_fl", ForcedUpdate ? "y" : "n" } });
				case "solverel.auth.user.login":
				{
					string email = a["email"] ?? "", pwd = a["pwd"] ?? "";
					if (!Accounts.TryGetValue(email, out string known) || known != pwd) return Failure("login_fail");
					int userId = 1000 + Accounts.Keys.ToList().IndexOf(email);
					string token = "token-" + userId;
					tokens[token] = email;
					return Success(new Dictionary<string, object> { { "user_id", userId }, { "english_level", EnglishLevelOfUsers }, { "access_token", token } });
				}
				case "solverel.episode.getList":
					if (!tokens.ContainsKey(a["access_token"] ?? "")) return Failure("invalid_token");
					return Success(new Dictionary<string, object>
					{
						{ "episode_list_count", Episodes.Count.ToString() },
						{ "items", Episodes.Select(Item).ToList() },
						{ "user_next_episode", NextEpisodes.Select(n => new Dictionary<string, object> { { "category_gb", n[0] }, { "unity_path", n[1] }, { "level_order_no", n[2] } }).ToList() },
					});
				case "solverel.user.episode.purchase.input":
				{
					if (!tokens.ContainsKey(a["access_token"] ?? "")) return Failure("invalid_token");
					if (!int.TryParse(a["episode_schedule_id"], out int id) || !Episodes.Any(e => e.ScheduleId == id)) return Failure("no_episode");
					Purchased.Add(id);
					return Message("purchase saved");
				}
				case "solverel.episode.download.complete":
					if (!tokens.ContainsKey(a["access_token"] ?? "")) return Failure("invalid_token");
					DownloadsCompleted.Add(a["episode_name"]);
					return Message("download saved");
				case "solverel.user.episode.level.select":
					if (!tokens.ContainsKey(a["access_token"] ?? "")) return Failure("invalid_token");
					EnglishLevelOfUsers = a["english_level"];
					return Message("level saved");
				case "solverel.auth.user.modifyPassword":
				{
					if (!tokens.TryGetValue(a["access_token"] ?? "", out string email) || email != a["email"]) return Failure("invalid_token");
					if (string.IsNullOrEmpty(a["pwd"]) || a["pwd"] != a["re_pwd"]) return Failure("password_mismatch");
					Accounts[email] = a["pwd"];
					return Message("password changed");
				}
				case "solverel.auth.user.secession":
				{
					if (!tokens.TryGetValue(a["access_token"] ?? "", out string email)) return Failure("invalid_token");
					Accounts.Remove(email);
					tokens.Remove(a["access_token"]);
					return Message("member left");
				}
				case "solverel.auth.user.sendPassword":
					return Accounts.ContainsKey(a["email"] ?? "") ? Message("mail sent") : Failure("no_account");
				default:
					return null;
			}
		}

		Dictionary<string, object> Item(Episode e)
		{
			var userData = new List<object>();
			if (e.EnglishName != null)
				userData.Add(new Dictionary<string, object> { { "category_gb", e.EnglishLevel }, { "unity_path", e.EnglishName }, { "unity_version", e.EnglishVersion.ToString() } });
			return new Dictionary<string, object>
			{
				{ "episode_schedule_id", e.ScheduleId.ToString() },
				{ "unity_path", e.Name },
				{ "unity_version", e.Version },
				{ "enable_flag", e.Enabled ? "y" : "n" },
				{ "free_flag", e.Free ? "y" : "n" },
				{ "user_purchase_flag", Purchased.Contains(e.ScheduleId) ? "y" : "n" },
				{ "user_data", userData },
			};
		}

		static object Success(Dictionary<string, object> data)
		{
			return new Dictionary<string, object> { { "result", new Dictionary<string, object> { { "ret", "success" } } }, { "data", data } };
		}

		static object Message(string message)
		{
			return new Dictionary<string, object> { { "result", new Dictionary<string, object> { { "ret", "success" }, { "message", message } } } };
		}

		static object Failure(string code)
		{
			return new Dictionary<string, object> { { "result", new Dictionary<string, object> { { "ret", "failure" }, { "code", code } } } };
		}

		static NameValueCollection Form(string body, string contentType)
		{
			var form = new NameValueCollection();
			if (contentType != null && contentType.StartsWith("multipart/form-data"))
			{
				string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
				foreach (string part in body.Split(boundary))
				{
					int nameAt = part.IndexOf("name=\"");
					int bodyAt = part.IndexOf("\r\n\r\n");
					if (nameAt < 0 || bodyAt < 0) continue;
					string name = part.Substring(nameAt + 6, part.IndexOf('"', nameAt + 6) - nameAt - 6);
					string value = part.Substring(bodyAt + 4);
					form.Add(name, value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value);
				}
				return form;
			}
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
				form.Add(WebUtility.UrlDecode(key), WebUtility.UrlDecode(value));
			}
			return form;
		}

		static void Write(HttpListenerResponse response, int status, byte[] body)
		{
			response.StatusCode = status;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		// ---- bundle files, over a plain socket ----
		async Task ServeFiles()
		{
			while (true)
			{
				TcpClient client;
				try { client = await tcp.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => ServeFile(client));
			}
		}

		void ServeFile(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				string head = ReadHead(stream);
				string[] line = head.Split("\r\n")[0].Split(' ');
				string path = line.Length > 1 ? Uri.UnescapeDataString(line[1].Split('?')[0]) : "";
				byte[] body = null;
				lock (gate)
				{
					Requests.Add("FILE " + path);
					const string prefix = "/AssetBundles/Android/", suffix = "_Android.unity3d";
					if (path.StartsWith(prefix) && path.EndsWith(suffix))
					{
						string name = path.Substring(prefix.Length, path.Length - prefix.Length - suffix.Length);
						int version = Episodes.Where(e => e.Name == name).Select(e => e.Version)
							.Concat(Episodes.Where(e => e.EnglishName == name).Select(e => e.EnglishVersion)).FirstOrDefault();
						if (version > 0) body = BundleBytes(name, version);
					}
				}
				string status = body != null ? "200 OK" : "404 Not Found";
				body = body ?? Encoding.ASCII.GetBytes("not found");
				byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(header, 0, header.Length);
				stream.Write(body, 0, body.Length);
				stream.Flush();
			}
		}

		static string ReadHead(NetworkStream stream)
		{
			var head = new StringBuilder();
			stream.ReadTimeout = 5000;
			while (!head.ToString().EndsWith("\r\n\r\n"))
			{
				int b = stream.ReadByte();
				if (b < 0) break;
				head.Append((char)b);
			}
			return head.ToString();
		}
	}
}
