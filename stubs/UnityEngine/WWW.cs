// Stand-in for the Unity 4 engine (UnityEngine) WWW and yield instructions: a real HTTP GET, done when made; coroutines wait for isDone.
using System;
using System.IO;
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
		string body, err;

		// answered before the frame goes on (no wall clock: a request takes no frames)
		public WWW(string url) {
			try {
				HttpResponseMessage r = http.Send(new HttpRequestMessage(HttpMethod.Get, url));
				body = new StreamReader(r.Content.ReadAsStream()).ReadToEnd();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				err = e.Message;
			}
		}

		public bool isDone { get { return true; } }
		public string text { get { return body ?? ""; } }
		public string error { get { return err; } } // null when OK
	}
}
