// Stand-in for Unity's WWW and WWWForm: a real HTTP request through System.Net.Http. The request
// completes before the constructor returns, so `yield return w` resumes on the next frame.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
	}

	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			this.url = url;
			try {
				HttpResponseMessage res = form == null
					? client.GetAsync(url).GetAwaiter().GetResult()
					: client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				bytes = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				text = System.Text.Encoding.UTF8.GetString(bytes);
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			} catch (Exception e) {
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
				text = "";
			}
		}
		/// <summary>
		/// Does nothing in this stub, unlike Unity, where disposing stops the request and frees its
		/// resources.
		/// </summary>
		public void Dispose() { }
	}
}
