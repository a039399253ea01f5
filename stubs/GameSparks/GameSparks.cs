// Stand-in for the game's online backend SDK (a game's server is not rebuilt): the Facebook connect succeeds
// while Facebook is logged in with that token, events are kept (Backend.Events), printed on standard output and
// succeed, a SUBMIT_LEVEL event raises the connected player's MAX-LEVEL (adding the player's entry), and the social
// leaderboard answers the entries that the host added (Backend.Leaderboard), highest MAX-LEVEL first. While the
// host sets the backend offline (Backend.HostOffline), the connect, events and leaderboard answer an error.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GameSparks.Api;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks
{
	public static class Backend
	{
		/// <summary>Every event logged, in order.</summary>
		public static readonly List<Api.Requests.LogEventRequest> Events = new List<Api.Requests.LogEventRequest>();
		/// <summary>Host side: the leaderboard's entries (answered highest MAX-LEVEL first).</summary>
		public static readonly List<LeaderboardDataResponse._LeaderboardData> Leaderboard = new List<LeaderboardDataResponse._LeaderboardData>();

		/// <summary>Host side: the backend cannot be reached, so a connect, an event or a leaderboard request fails. Connects counts the tries.</summary>
		public static bool HostOffline;
		public static int Connects;
		/// <summary>The Facebook id of the player that the last connect logged in.</summary>
		public static string Player;

		static Backend() { Host.OnReset += () => { Events.Clear(); Leaderboard.Clear(); HostOffline = false; Connects = 0; Player = null; }; }

		public static void AddEntry(string userName, string facebookId, long maxLevel)
		{
			Leaderboard.Add(new LeaderboardDataResponse._LeaderboardData(userName, facebookId, maxLevel));
		}
	}
}

namespace GameSparks.Core
{
	public class GSData
	{
		readonly Dictionary<string, object> values;
		public GSData(Dictionary<string, object> values) { this.values = values; }
		public string GetString(string name) { return values.TryGetValue(name, out object v) ? v as string : null; }
		public long? GetLong(string name) { return values.TryGetValue(name, out object v) && v is long l ? l : (long?)null; }
		public override string ToString() { return string.Join(", ", values.Select(p => p.Key + ": " + p.Value)); }
	}
}

namespace GameSparks.Api
{
	public class GSTypedResponse
	{
		public GSData Errors { get; internal set; }
		public bool HasErrors { get { return Errors != null; } }
	}
}

namespace GameSparks.Api.Messages
{
	/// <summary>Messages that the backend pushes; none are sent here.</summary>
	public abstract class GSMessage { }
}

namespace GameSparks.Api.Responses
{
	public class AuthenticationResponse : GSTypedResponse { }
	public class LogEventResponse : GSTypedResponse { }

	public class LeaderboardDataResponse : GSTypedResponse
	{
		public IEnumerable<_LeaderboardData> Data { get; internal set; }

		public class _LeaderboardData
		{
			internal long maxLevel;
			internal _LeaderboardData(string userName, string facebookId, long maxLevel)
			{
				UserName = userName;
				ExternalIds = new GSData(new Dictionary<string, object> { { "FB", facebookId } });
				this.maxLevel = maxLevel;
			}
			public string UserName { get; private set; }
			public GSData ExternalIds { get; private set; }
			public long? GetNumberValue(string name) { return name == "MAX-LEVEL" ? maxLevel : (long?)null; }
		}
	}
}

namespace GameSparks.Api.Requests
{
	static class Errors
	{
		internal static GSData Of(string message) { return new GSData(new Dictionary<string, object> { { "error", message } }); }
	}

	public class FacebookConnectRequest
	{
		string token;
		public FacebookConnectRequest SetAccessToken(string accessToken) { token = accessToken; return this; }
		public void Send(Action<AuthenticationResponse> callback)
		{
			Backend.Connects++;
			bool ok = !Backend.HostOffline && FB.IsLoggedIn && AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.TokenString == token;
			if (ok) Backend.Player = AccessToken.CurrentAccessToken.UserId;
			callback(new AuthenticationResponse { Errors = ok ? null : Errors.Of("invalid access token") });
		}
	}

	public class LogEventRequest
	{
		public string EventKey { get; private set; }
		public readonly Dictionary<string, object> Attributes = new Dictionary<string, object>();
		public LogEventRequest SetEventKey(string eventKey) { EventKey = eventKey; return this; }
		public LogEventRequest SetEventAttribute(string name, long value) { Attributes[name] = value; return this; }
		public LogEventRequest SetEventAttribute(string name, string value) { Attributes[name] = value; return this; }
		public void Send(Action<LogEventResponse> callback)
		{
			if (Backend.HostOffline) { callback(new LogEventResponse { Errors = Errors.Of("backend offline") }); return; }
			Backend.Events.Add(this);
			Console.WriteLine("backend: " + EventKey + string.Concat(Attributes.Select(a => " " + a.Key + "=" + a.Value)));
			if (EventKey == "SUBMIT_LEVEL" && Backend.Player != null)
			{
				LeaderboardDataResponse._LeaderboardData entry = Backend.Leaderboard.FirstOrDefault(e => e.ExternalIds.GetString("FB") == Backend.Player);
				if (entry == null) Backend.AddEntry(Backend.Player, Backend.Player, (long)Attributes["LEVEL"]);
				else entry.maxLevel = Math.Max(entry.maxLevel, (long)Attributes["LEVEL"]);
			}
			callback(new LogEventResponse());
		}
	}

	public class SocialLeaderboardDataRequest
	{
		long count;
		string shortCode;
		public SocialLeaderboardDataRequest SetEntryCount(long entryCount) { count = entryCount; return this; }
		public SocialLeaderboardDataRequest SetLeaderboardShortCode(string code) { shortCode = code; return this; }
		public void Send(Action<LeaderboardDataResponse> callback)
		{
			if (Backend.HostOffline) { callback(new LeaderboardDataResponse { Errors = Errors.Of("backend offline") }); return; }
			callback(new LeaderboardDataResponse { Data = Backend.Leaderboard.OrderByDescending(e => e.maxLevel).Take((int)count).ToList() });
		}
	}
}
