// Stand-in for the Unity engine: WWW and WWWForm over real HTTP (HttpClient), done before the
// constructor returns. Env GAME_SERVER_URL (e.g. http://127.0.0.1:8931) replaces the scheme and host
// of every http(s) address; file:// reads local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine {

	public class WWWForm {
		internal readonly List<Tuple<string, string>> fields = new List<Tuple<string, string>>();
		internal readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(Tuple.Create(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { files.Add(Tuple.Create(fieldName, contents, fileName, mimeType)); }
	}

	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Unity's WWW finishes over later frames, with isDone false and progress below 1 until
		/// then. Here the constructor has already run the whole request, so both properties report
		/// it finished from the start.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form) {
			this.url = url;
			bytes = new byte[0];
			try {
				if (url.StartsWith("file://")) {
					bytes = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length)));
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Redirect(url));
				if (form != null) request.Content = Content(form);
				request.Headers.ConnectionClose = true;	// a connection of its own: none is reused after the server stand-in has closed it
				using (HttpResponseMessage response = client.Send(request)) {
					bytes = response.Content.ReadAsByteArrayAsync().Result;
					if ((int)response.StatusCode >= 400) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) {
				error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + url : "Cannot connect to destination host";
				Debug.Log("WWW " + url + ": " + e.Message);
			}
		}

		static string Redirect(string url) {
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) return url;
			Uri u = new Uri(url);
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		static HttpContent Content(WWWForm form) {
			if (form.files.Count == 0) {
				List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
				foreach (var f in form.fields) pairs.Add(new KeyValuePair<string, string>(f.Item1, f.Item2));
				return new FormUrlEncodedContent(pairs);
			}
			MultipartFormDataContent multi = new MultipartFormDataContent();
			foreach (var f in form.fields) multi.Add(new StringContent(f.Item2), f.Item1);
			foreach (var f in form.files) {
				ByteArrayContent file = new ByteArrayContent(f.Item2);
				file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
				multi.Add(file, f.Item1, f.Item3);
			}
			return multi;
		}

		public void Dispose() { }
	}
}
