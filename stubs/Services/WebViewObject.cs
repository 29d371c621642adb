// Stand-in for the web view plugin's WebViewObject: a page shown over the game. It keeps its
// callbacks, prints what is loaded and run in the page, and lets the host tap the page (HostSend).
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	/// <summary>The page's messages (what its script sends to the game).</summary>
	Action<string> callback;
	Action<string> onError;
	/// <summary>Called once the page has loaded.</summary>
	Action<string> onLoaded;
	string url;
	bool loading;
	bool visible;

	/// <summary>The web view created last; the host's taps go to it.</summary>
	static WebViewObject live;

	public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> ld, bool enableWKWebView) {
		callback = cb;
		onError = err;
		onLoaded = ld;
		live = this;
	}

	/// <summary>The page loads in the background and is ready on the next frame.</summary>
	public void LoadURL(string url) {
		Engine.Print("[WebView] load " + url);
		this.url = url;
		loading = true;
	}

	void Update() {
		if (loading) {
			loading = false;
			if (onLoaded != null) onLoaded(url);
		}
	}

	public void EvaluateJS(string js) {
		Engine.Print("[WebView] run " + js);
	}

	/// <summary>The view covers the whole screen whatever the margins: nothing is drawn here.</summary>
	public void SetMargins(int left, int top, int right, int bottom) {
	}

	public void SetVisibility(bool v) {
		visible = v;
		Engine.Print("[WebView] " + (v ? "shown" : "hidden"));
	}

	/// <summary>The host's side: the player taps the shown page, whose script sends msg to the game
	/// (a row's index "0", "1", ..., or "-1" for the close button). False when no page is shown.</summary>
	public static bool HostSend(string msg) {
		if (live == null || !live.visible || !live.isActiveAndEnabled) return false;
		Engine.Print("[WebView] tap " + msg);
		if (live.callback != null) live.callback(msg);
		return true;
	}
}
