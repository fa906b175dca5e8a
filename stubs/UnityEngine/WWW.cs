// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient; `file://` reads files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")))); } }
	}

	public class WWW : IDisposable
	{
		/// <summary>Each request on a connection of its own: none is kept to a server that has since closed.</summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10), DefaultRequestHeaders = { ConnectionClose = true } };
		/// <summary>How long one frame may wait on a request before the game goes on (a phone's network is quick next to a frame).</summary>
		public static TimeSpan frameWait = TimeSpan.FromSeconds(10);

		readonly Task task;
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Task.Run(() => fetch(form));
		}

		async Task fetch(WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					bytes = File.ReadAllBytes(url.Substring("file://".Length));
					return;
				}
				HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				bytes = await response.Content.ReadAsByteArrayAsync();
				foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e is TaskCanceledException ? "Request timeout" : e.InnerException?.Message ?? e.Message;
			}
		}

		internal bool waitDone()
		{
			task.Wait(frameWait);
			return task.IsCompleted;
		}
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1 in this stub, whereas Unity's WWW reports the fraction downloaded so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}
		/// <summary>
		/// Always null in this stub, whereas Unity gives the bundle that the request downloaded.
		/// </summary>
		public AssetBundle assetBundle { get { return null; } }
		public void Dispose() { }

		/// <summary>
		/// The version is ignored and nothing is cached here, unlike Unity, which keeps the bundle
		/// in its cache by version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
	}

	/// <summary>No bundles are downloaded here: an empty bundle.</summary>
	public class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public Object LoadAsset(string name) { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
