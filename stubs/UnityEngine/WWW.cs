// Stand-in for Unity's engine: WWW and WWWForm (real HTTP, blocking in the constructor).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		public string url { get; }
		public string error { get; }
		public byte[] bytes { get; } = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public bool isDone => true;
		public float progress => 1f;

		public WWW(string url) : this(url, null) { }

		// GET, or POST of the form fields as application/x-www-form-urlencoded.
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				using var response = form == null
					? client.GetAsync(url).GetAwaiter().GetResult()
					: client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
				if (string.IsNullOrEmpty(error)) error = e.GetType().Name;
			}
		}

		/// <summary>
		/// Does nothing here, whereas in Unity disposing aborts a request still in progress and
		/// frees its resources.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}
}
