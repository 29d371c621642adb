// Stand-in for the game's missing Unity scene and prefabs. It holds only what they gave the objects
// and the code depends on: the root objects the code finds by tag, type or name, the components and
// tags the prefabs carried, serialized values that point at this machine, and the stadium's
// colliders. Scripts are named by class, as a scene names them; everything else is a blank
// placeholder made by the engine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class GameScene {
	static readonly List<Component> toFill = new List<Component>();

	public static void Load() {
		string server = GameServer.Start();
		// The project's collision matrix: balls in play (layer 11) pass through the players (layer 10).
		Physics.IgnoreLayerCollision(10, 11);

		GameObject cam = Obj("Main Camera", "MainCamera", "Camera", "Animation", "cameraLook");
		GameObject events = Obj("EventSystem", null, "EventSystem");
		GameObject webview = Obj("WebviewManager", null, "WebviewManager");
		GameObject backend = Obj("BackendlessManager", null, "BackendlessManager");
		Set(backend, "BackendlessManager.url", server + GameServer.partnersPath);
		GameObject admob = Obj("GoogleAdMob", null, "GoogleAdMob");
		Stadium();

		// Prefabs the scene controller instantiates.
		GameObject info = Prefab("pf_infoScene", "info", "Cinfo", "AudioSource");
		// The lobby's popups and overlays (the lobby's own canvas, the shop and the team pick are not).
		foreach (string pop in new[] { "promoPopCanvas:CpromoCanvas", "demoPopCanvas:CpromoCanvas", "iapCanvas:CiapCanvas",
			"staminaCanvas:CstaminaCanvas", "helpCanvas:ChelpCanvas", "matchCanvas:CmatchCanvas", "achieveCanvas:CachieveCanvas",
			"sharedCanvas:CshareCanvas", "miCanvas:CmissionCanvas" }) {
			string[] p = pop.Split(':');
			Set(info, "Cinfo." + p[0], Prefab(p[0], "pop", "Canvas", p[1]).GetComponent<Canvas>());
		}
		GameObject game = Prefab("pf_gameScene", null, "-Cmode_1", "-Cmode_2", "-Cmode_4", "-Cmode_5", "-Cmode_6",
			"-Csluger", "-CbatMode", "Ccontainer", "AudioSource");
		// The match's prefabs that carried more than the code asks of them: the batter's and the
		// runners' body collider (tag "taza", the pitched ball can hit it) and the canvases tagged
		// "pop" that clearCanvas and removeScoreCanvas take down (pause, mission, tutorial tips).
		GameObject batter = Prefab("zuza_pf", "taza", "Cplayer", "BoxCollider");
		BoxCollider body = batter.GetComponent<BoxCollider>();
		body.center = new Vector3(0, 1.7f, 0);
		body.size = new Vector3(1.2f, 3.4f, 1.2f);
		Set(game, "Ccontainer.zuza_pf", batter.transform);
		Set(game, "Ccontainer.scoreCanvas", Prefab("scoreCanvas", "pop", "Canvas", "CscoreCanvas").GetComponent<Canvas>());
		Set(game, "Ccontainer.pauseCanvas", Prefab("pauseCanvas", "pop", "Canvas", "CpopCanvas").GetComponent<Canvas>());
		Set(game, "Ccontainer.missionCanvas", Prefab("missionCanvas", "pop", "Canvas", "CmissionCanvas").GetComponent<Canvas>());
		Canvas tuto = Prefab("tutoCanvas", "pop", "Canvas", "CtutoCanvas").GetComponent<Canvas>();
		Set(game, "Cmode_1.tutoCanvas", tuto);
		Set(game, "Csluger.tutoCanvas", tuto);
		var pops = new Canvas[6];
		for (int i = 0; i < pops.Length; i++) {
			GameObject p = i == 2 ? Prefab("popCanvas_2", "pop", "Canvas", "CpopCanvas", "Coupon") : Prefab("popCanvas_" + i, "pop", "Canvas", "CpopCanvas");
			pops[i] = p.GetComponent<Canvas>();
		}
		Set(pops[2].gameObject, "Coupon.url", server + GameServer.couponPath);
		// The mini game: its menu and round on one object, its result panel a popup.
		GameObject mini = Prefab("pf_mini", null, "CspinMode", "Cmini", "AudioSource");
		Set(mini, "CspinMode.resCanvas", Prefab("resCanvas", "pop", "Canvas", "CbatResCanvas").GetComponent<Canvas>());

		GameObject sc = Obj("SceneController", "sceneCnt", "CsceneController", "SocialTestScript", "AudioSource", "InappManager");
		Set(sc, "CsceneController.pf_infoScene", info.transform);
		Set(sc, "CsceneController.pf_gameScene", game.transform);
		Set(sc, "CsceneController.pf_mini", mini.transform);
		Set(sc, "CsceneController.popCanvas", pops);
		Set(sc, "CsceneController.inapp", sc.GetComponent(Engine.FindType("InappManager")));
		Set(sc, "CsceneController.pf_loading", Prefab("pf_loading", "pop", "Canvas").GetComponent<Canvas>());

		BattingParts(game);
		foreach (Component c in toFill) Engine.FillPlaceholders(c);
		toFill.Clear();
		foreach (GameObject g in new[] { cam, events, webview, backend, admob, sc }) g.SetActive(true);
	}

	/// <summary>The ground, the home-run fence and the foul zones around the field (home plate at
	/// z 45.5, the diamond toward -z, 1 unit = 0.59 m, as the code's distances say).</summary>
	static void Stadium() {
		Vector3 home = new Vector3(0, 0, 45.5f);
		Box("ground", "ground", false, new Vector3(0, -5, 0), Quaternion.identity, new Vector3(2000, 10, 2000));
		// The fence: an arc over the fair wedge, 165 units down the lines and 200 to center, tall
		// enough that a ball over the wall touches it above y 10.
		int n = 12;
		for (int i = 0; i < n; i++) {
			float a0 = -45f + 90f * i / n, a1 = -45f + 90f * (i + 1) / n;
			Vector3 p0 = home + Dir(a0) * Radius(a0), p1 = home + Dir(a1) * Radius(a1);
			Vector3 mid = (p0 + p1) / 2f, along = p1 - p0;
			Box("fence_" + i, "homerun", false, mid + new Vector3(0, 100, 0), Quaternion.LookRotation(along), new Vector3(2, 200, along.magnitude + 2));
		}
		// Foul zones: triggers just outside each foul line, from 20 units past home outward.
		foreach (float side in new[] { -1f, 1f }) {
			Vector3 line = Dir(45f * side);
			Vector3 outward = Vector3.Cross(Vector3.up, line) * -side;
			Vector3 center = home + line * 220f + outward * 201f + new Vector3(0, 100, 0);
			Box("outCol_" + (side < 0 ? "L" : "R"), "outCol", true, center, Quaternion.LookRotation(line), new Vector3(400, 200, 400));
		}
	}
	// Angle 0 points from home to center field (-z); negative angles toward first base (-x).
	static Vector3 Dir(float deg) { return new Vector3(Mathf.Sin(deg * Mathf.Deg2Rad), 0, -Mathf.Cos(deg * Mathf.Deg2Rad)); }
	static float Radius(float deg) { return 165f + 35f * Mathf.Cos(deg * 2f * Mathf.Deg2Rad); }

	static void Box(string name, string tag, bool trigger, Vector3 pos, Quaternion rot, Vector3 size) {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = pos;
		g.transform.rotation = rot;
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
	}

	/// <summary>Prefabs of the game scene the batting code depends on.</summary>
	static void BattingParts(GameObject game) {
		// The ball, tagged "ball" (the target rings look for it), with its collider.
		GameObject ball = Prefab("myBall", "ball", "SphereCollider");
		ball.GetComponent<SphereCollider>().radius = 0.07f;
		Set(game, "Ccontainer.myBall", ball.transform);
		// The target ring: Ccircle with a trigger collider across its face.
		GameObject ring = Prefab("mTarget", null, "Ccircle", "BoxCollider");
		BoxCollider face = ring.GetComponent<BoxCollider>();
		face.size = new Vector3(10, 10, 1);
		face.isTrigger = true;
		Set(game, "CbatMode.mTarget", ring.transform);
		// The result panel is a popup: leaving the mode clears it with the others.
		Set(game, "Cmode_6.trResCanvas", Prefab("trResCanvas", "pop", "Canvas").GetComponent<Canvas>());
	}

	/// <summary>A scene object, inactive until Load has set its values. "-Type" adds it disabled.</summary>
	static GameObject Obj(string name, string tag, params string[] components) {
		GameObject g = new GameObject(name);
		g.SetActive(false);
		if (tag != null) g.tag = tag;
		foreach (string c in components) {
			bool off = c.StartsWith("-");
			Type t = Engine.FindType(off ? c.Substring(1) : c);
			Component comp = Engine.AddComponent(g, t, false);
			if (off) ((Behaviour)comp).enabled = false;
			toFill.Add(comp);
		}
		return g;
	}

	/// <summary>A prefab asset: not in the scene itself, its clones are. Like a placeholder, it holds
	/// what the code asks of it besides the components named.</summary>
	static GameObject Prefab(string name, string tag, params string[] components) {
		GameObject g = Obj(name, tag, components);
		g.isAsset = true;
		g.isPlaceholder = true;
		g.SetActive(true);
		return g;
	}

	static void Set(GameObject g, string typeDotField, object value) {
		string[] p = typeDotField.Split('.');
		Component c = g.GetComponent(Engine.FindType(p[0]));
		c.GetType().GetField(p[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
	}
}
