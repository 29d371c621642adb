// Stand-in for the Facebook SDK (FB.API, FBResult, Facebook.HttpMethod): a Graph API post prints its
// fields and succeeds once the player has signed in (through SPFacebook.Login).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook {
	public enum HttpMethod { POST }
}

public class FBResult {
	/// <summary>Null when the call succeeded.</summary>
	public string Error { get; private set; }
	internal FBResult(string error) { Error = error; }
}

public static class FB {
	/// <summary>The phone's Facebook session (kept across runs of the game, as on the phone).</summary>
	internal static bool loggedIn;

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData) {
		FBResult result;
		if (!loggedIn) {
			Engine.Print("[Facebook] " + method + " " + query + " refused: not signed in");
			result = new FBResult("not signed in");
		} else {
			var fields = new List<string>();
			if (formData != null)
				foreach (KeyValuePair<string, string> kv in formData) fields.Add(kv.Key + ": " + kv.Value);
			Engine.Print("[Facebook] " + method + " " + query + " posted\n" + string.Join("\n", fields));
			result = new FBResult(null);
		}
		if (callback != null) callback(result);
	}
}
