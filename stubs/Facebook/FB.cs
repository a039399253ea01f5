// Stand-in for the Facebook sign-in and Graph service (a sign-in service is not rebuilt): it logs in, on the
// next frame, as the user id that the host set, answers Graph GETs with the JSON that the host put for a path, keeps POSTed
// forms, and answers requests and shares at once (a share prints its link). Host inputs: HostUser, HostGraph, HostCancel.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface IAppRequestResult : IResult { }
	public interface IShareResult : IResult { }

	class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public Texture2D Texture { get; set; }
		public IDictionary<string, object> ResultDictionary
		{
			get { return RawResult == null ? null : MiniJSON.Json.Deserialize(RawResult) as IDictionary<string, object>; }
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
	}

	public static class FB
	{
		/// <summary>Host side: the user that a login signs in as (none: the login is cancelled).</summary>
		public static string HostUser;
		/// <summary>Host side: the JSON answered for a Graph path.</summary>
		public static readonly Dictionary<string, string> HostGraph = new Dictionary<string, string>();
		/// <summary>Host side: the user closes the request and share dialogs.</summary>
		public static bool HostCancel;
		/// <summary>The forms POSTed, by path.</summary>
		public static readonly Dictionary<string, IDictionary<string, string>> Posted = new Dictionary<string, IDictionary<string, string>>();

		/// <summary>The login dialog's answer, given on the next frame as the real dialog answers later.</summary>
		static readonly List<Action> answers = new List<Action>();

		static FB()
		{
			Host.OnReset += Reset;
			Host.AddFrameHook(() =>
			{
				Action[] due = answers.ToArray();
				answers.Clear();
				foreach (Action answer in due) answer();
			});
		}
		static void Reset()
		{
			answers.Clear();
			HostUser = null; HostCancel = false; HostGraph.Clear(); Posted.Clear();
			IsInitialized = IsLoggedIn = false; AccessToken.CurrentAccessToken = null;
		}

		public static string AppId { get { return "000000000000000"; } }
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void ActivateApp() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			answers.Add(() => LogIn(callback));
		}

		static void LogIn(FacebookDelegate<ILoginResult> callback)
		{
			if (string.IsNullOrEmpty(HostUser))
			{
				callback?.Invoke(new Result { Error = "login cancelled", Cancelled = true });
				return;
			}
			IsLoggedIn = true;
			AccessToken.CurrentAccessToken = new AccessToken { UserId = HostUser, TokenString = "token-" + HostUser };
			callback?.Invoke(new Result { RawResult = "{\"user_id\":\"" + HostUser + "\"}" });
		}

		public static void LogOut() { IsLoggedIn = false; AccessToken.CurrentAccessToken = null; }

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			string path = query.TrimStart('/');
			Result result = new Result();
			if (method == HttpMethod.POST)
			{
				Posted[path] = formData;
				result.RawResult = "{\"success\":true}";
			}
			else if (path.Split('?')[0].EndsWith("/picture"))
			{
				result.Texture = new Texture2D(QueryInt(path, "width"), QueryInt(path, "height")) { name = path };
				result.RawResult = "";
			}
			else if (HostGraph.TryGetValue(path, out string json) || HostGraph.TryGetValue(path.Split('?')[0], out json))
				result.RawResult = json;
			else
				result.Error = "no data for " + path;
			callback?.Invoke(result);
		}

		static int QueryInt(string path, string key)
		{
			foreach (string part in path.Split('?', '&'))
				if (part.StartsWith(key + "=") && int.TryParse(part.Substring(key.Length + 1), out int v)) return v;
			return 50;
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
			IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
			FacebookDelegate<IAppRequestResult> callback = null)
		{
			if (HostCancel) callback?.Invoke(new Result { Cancelled = true });
			else if (to == null || !to.Any()) callback?.Invoke(new Result { Error = "no recipients" });
			else callback?.Invoke(new Result { RawResult = "{\"request\":\"1\",\"to\":\"" + string.Join(",", to) + "\"}" });
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "",
			Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			if (HostCancel) callback?.Invoke(new Result { Cancelled = true });
			else
			{
				Console.WriteLine("share link: " + contentURL);
				callback?.Invoke(new Result { RawResult = contentURL == null ? "" : contentURL.ToString() });
			}
		}
	}
}

namespace Facebook.MiniJSON
{
	using System.Text.Json;

	/// <summary>JSON text into Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
