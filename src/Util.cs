using System.Collections.Generic;
using Facebook.MiniJSON;

/// <summary>
/// Facebook Graph helpers.
/// </summary>
public static class Util
{
	/// <summary>
	/// The Graph path of a user's picture, e.g. "/me/picture?width=128&amp;height=128".
	/// </summary>
	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		List<string> query = new List<string>();
		if (width != null) query.Add("width=" + width);
		if (height != null) query.Add("height=" + height);
		if (type != null) query.Add("type=" + type);
		return "/" + facebookID + "/picture" + (query.Count > 0 ? "?" + string.Join("&", query) : string.Empty);
	}

	/// <summary>
	/// The "data" list of a Graph answer, empty where there is none.
	/// </summary>
	public static List<object> DeserializeScores(string response)
	{
		Dictionary<string, object> answer = Json.Deserialize(response) as Dictionary<string, object>;
		object data;
		if (answer != null && answer.TryGetValue("data", out data) && data is List<object>)
			return (List<object>)data;
		return new List<object>();
	}
}
