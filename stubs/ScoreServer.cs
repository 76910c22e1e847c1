// Stand-in for the game's score server (ServerManager's get_score.php and upload_score.php): plain, local, rows in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

public static class ScoreServer {
	static HttpListener listener;
	static int port;
	static string file;
	static readonly object gate = new object();
	// a row per player id: id, score, character type, grave base, bottom, top, level (WaitForLoadRequest's order)
	static Dictionary<string, string[]> rows = new Dictionary<string, string[]>();

	// Listens once per process on 127.0.0.1:wanted (0 or busy: a free port); the rows are those kept in `path` (none
	// when it is null or absent). Returns the base URL.
	public static string start(int wanted, string path) {
		if (listener == null) {
			listener = listen(wanted) ?? listen(0);
			Task.Run(serve);
		}
		lock (gate) {
			file = path;
			rows = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) : new Dictionary<string, string[]>();
		}
		return "http://127.0.0.1:" + port + "/slayin/";
	}

	static HttpListener listen(int p) {
		if (p == 0) {
			TcpListener t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			p = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
		}
		HttpListener l = new HttpListener();
		l.Prefixes.Add("http://127.0.0.1:" + p + "/slayin/");
		try {
			l.Start();
		} catch (HttpListenerException) {
			Debug.Log("score server: port " + p + " busy");
			return null;
		}
		port = p;
		return l;
	}

	static async Task serve() {
		while (true) {
			HttpListenerContext c = await listener.GetContextAsync();
			int status = 200;
			string body;
			lock (gate) body = answer(c.Request.Url.AbsolutePath, c.Request.QueryString, ref status);
			byte[] b = Encoding.UTF8.GetBytes(body);
			c.Response.StatusCode = status;
			c.Response.OutputStream.Write(b, 0, b.Length);
			c.Response.Close();
		}
	}

	static string answer(string path, System.Collections.Specialized.NameValueCollection q, ref int status) {
		if (path.EndsWith("/get_score.php")) {
			List<string> found = new List<string>();
			foreach (string id in (q["gamecenter_names"] ?? "").Split('|'))
				if (rows.ContainsKey(id)) found.Add(string.Join("|", rows[id]));
			return string.Join("|", found);
		}
		if (path.EndsWith("/upload_score.php")) {
			string[] row = { q["gamecenter_name"], q["highscore"], q["character_type"], q["GraveA"], q["GraveB"], q["GraveC"], q["player_level"] };
			if (q["hash"] != md5(string.Concat(row) + ServerManager.HST_KEY)) {
				Engine.log("server: refused " + row[0] + " " + row[1]);
				status = 403;
				return "wrong hash";
			}
			rows[row[0]] = row;
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(rows));
			Engine.log("server: kept " + row[0] + " " + row[1]);
			return "ok";
		}
		status = 404;
		return "not found";
	}

	static string md5(string s) {
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}
}
