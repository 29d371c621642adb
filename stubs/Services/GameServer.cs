// Stand-in for the game's server: one small HTTP server on 127.0.0.1 (port from the setting
// GAME_SERVER_PORT) that redeems gift codes (POST /coupon) and serves the cross-promotion partner
// list (GET /partners), from the small tables below. The host starts it with GameServer.Start().
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

public static class GameServer {
	public const string couponPath = "coupon";
	public const string partnersPath = "partners";
	const int defaultPort = 8765;

	public class Gift {
		public int gold, cash;
		public bool expired;
	}

	/// <summary>The gift codes: what each grants, or whether it has expired.</summary>
	public static readonly Dictionary<string, Gift> codes = new Dictionary<string, Gift> {
		{ "WELCOME", new Gift { gold = 10000, cash = 50 } },
		{ "HOMERUN", new Gift { gold = 3000, cash = 20 } },
		{ "OLDGIFT", new Gift { gold = 5000, cash = 50, expired = true } },
	};

	public class Partner {
		public string bundleId, name, link;
		public int gold;
	}

	/// <summary>The cross-promotion partners (this app among them), with the gold each pays when
	/// installed; the bundle ids are those of the phone's table (UnityEngine.AndroidDevice).</summary>
	public static readonly List<Partner> partners = new List<Partner> {
		new Partner { bundleId = "com.example.baseball", name = "baseball", gold = 0, link = "https://store.example/apps/com.example.baseball" },
		new Partner { bundleId = "com.example.golf", name = "golf", gold = 3000, link = "https://store.example/apps/com.example.golf" },
		new Partner { bundleId = "com.example.fishing", name = "fishing", gold = 2000, link = "https://store.example/apps/com.example.fishing" },
		new Partner { bundleId = "com.example.racing", name = "racing", gold = 1000, link = "https://store.example/apps/com.example.racing" },
	};

	static HttpListener listener;
	static string baseUrl;

	/// <summary>From the setting GAME_SERVER_PORT, else 8765.</summary>
	public static int port {
		get {
			int p;
			return int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out p) ? p : defaultPort;
		}
	}

	/// <summary>Starts the server once; returns its base URL, e.g. http://127.0.0.1:8765/.</summary>
	public static string Start() {
		lock (codes) {
			if (listener != null) return baseUrl;
			baseUrl = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(baseUrl);
			listener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Name = "GameServer";
			thread.Start();
			return baseUrl;
		}
	}

	static void Serve() {
		while (true) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return;
			}
			try {
				Answer(context);
			} catch (Exception e) {
				Console.Error.WriteLine("GameServer: " + e.Message);
			}
		}
	}

	static void Answer(HttpListenerContext context) {
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath.Trim('/');
		string body;
		if (path == couponPath && request.HttpMethod == "POST") {
			string form;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) form = reader.ReadToEnd();
			body = Redeem(System.Web.HttpUtility.ParseQueryString(form)["couponText"]);
		} else if (path == partnersPath && request.HttpMethod == "GET") {
			body = PartnerList();
		} else {
			Reply(context, 404, "{\"type\":\"not found\"}");
			return;
		}
		Reply(context, 200, body);
	}

	static string Redeem(string code) {
		JsonData answer = new JsonData();
		Gift gift;
		if (code == null || !codes.TryGetValue(code, out gift)) {
			answer["type"] = "unknown";
		} else if (gift.expired) {
			answer["type"] = "expired";
		} else {
			answer["type"] = "ok";
			answer["gold"] = gift.gold;
			answer["cash"] = gift.cash;
		}
		return answer.ToJson();
	}

	static string PartnerList() {
		JsonData list = new JsonData();
		list.SetJsonType(JsonType.Array);
		foreach (Partner p in partners) {
			JsonData item = new JsonData();
			item["bundleId"] = p.bundleId;
			item["name"] = p.name;
			item["gold"] = p.gold;
			item["link"] = p.link;
			list.Add(item);
		}
		return list.ToJson();
	}

	static void Reply(HttpListenerContext context, int status, string body) {
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.OutputStream.Close();
	}
}
