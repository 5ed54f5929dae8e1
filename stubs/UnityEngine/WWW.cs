// Stand-in for the engine's UnityEngine.WWW and WWWForm: real HTTP GET and POST through
// System.Net.Http; a coroutine that yields the request waits until it is done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly Hashtable formHeaders = new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public Hashtable headers => formHeaders;
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (var f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public class WWW
	{
		/// <summary>
		/// Requests here fail with an error after ten seconds; UnityEngine.WWW sets no such fixed
		/// limit.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] body = new byte[0];
		string failure;
		public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

		public string url { get; }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			}
			catch (Exception e)
			{
				failure = e.Message;
				task = Task.CompletedTask;
				return;
			}
			string contentType = "application/x-www-form-urlencoded";
			if (headers != null)
				foreach (DictionaryEntry h in headers)
				{
					if (string.Equals((string)h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = (string)h.Value;
					else request.Headers.TryAddWithoutValidation((string)h.Key, Convert.ToString(h.Value));
				}
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
			}
			task = Send(request);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
				body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				// Content headers such as Content-Type are held in response.Content.Headers and
				// are not copied, though Unity's responseHeaders include them.
				foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.InnerException?.Message ?? e.Message;
			}
		}

		public bool isDone => task.IsCompleted;
		public string error => isDone ? failure : null;
		public string text => isDone ? Encoding.UTF8.GetString(body) : "";
		public string data => text;
	}
}
