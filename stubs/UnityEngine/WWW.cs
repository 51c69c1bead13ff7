// Stand-in for UnityEngine's WWW and WWWForm: real HTTP requests (System.Net.Http) run on a background task.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private volatile bool done;
		private string failure;
		private byte[] body = new byte[0];

		public string url { get; private set; }

		// GET
		public WWW(string url) : this(url, (HttpContent)null) { }

		// POST of the form's fields
		public WWW(string url, WWWForm form) : this(url, Content(form)) { }

		private WWW(string url, HttpContent content)
		{
			this.url = url;
			Task.Run(() => Fetch(content));
		}

		private static HttpContent Content(WWWForm form)
		{
			ByteArrayContent content = new ByteArrayContent(form.data);
			foreach (KeyValuePair<string, string> h in form.headers) content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			return content;
		}

		private async Task Fetch(HttpContent content)
		{
			try {
				using (HttpResponseMessage response = content == null ? await client.GetAsync(url, cancel.Token) : await client.PostAsync(url, content, cancel.Token)) {
					body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				failure = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		// null while loading and when the request succeeded
		public string error { get { return done ? failure : null; } }
		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }

		public void Dispose() { cancel.Cancel(); }

		// Percent-escapes as a URL query value, a space as '+'.
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public class WWWForm
	{
		private readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value) { fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
