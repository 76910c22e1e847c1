// Stand-in for the Unity 4 engine (UnityEngine) WWW and yield instructions: a real HTTP GET; coroutines poll isDone each frame.
using System;
using System.Net.Http;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWW {
		static readonly HttpClient http = new HttpClient();
		volatile bool done;
		string body, err;

		public WWW(string url) { get(url); }

		async void get(string url) {
			try {
				HttpResponseMessage r = await http.GetAsync(url);
				body = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				err = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public string text { get { return done ? body ?? "" : ""; } }
		public string error { get { return done ? err : null; } } // null when OK
	}
}
