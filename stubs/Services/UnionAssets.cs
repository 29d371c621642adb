// Stand-in for the social plugins' Facebook and Twitter front ends (UnionAssets.FLE: EventDispatcher,
// SA_Singleton, SPFacebook, SPTwitter): sign-in succeeds; a tweet prints its text and is reported as
// sent through the events the game listens to.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE {

	/// <summary>Named events with parameterless handlers.</summary>
	public class EventDispatcher : MonoBehaviour {
		readonly Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

		public void addEventListener(string eventName, Action handler) {
			List<Action> list;
			if (!listeners.TryGetValue(eventName, out list)) listeners[eventName] = list = new List<Action>();
			list.Add(handler);
		}

		public void removeEventListener(string eventName, Action handler) {
			List<Action> list;
			if (listeners.TryGetValue(eventName, out list)) list.Remove(handler);
		}

		/// <summary>Handlers may add or remove listeners while the event is being sent.</summary>
		protected void dispatch(string eventName) {
			List<Action> list;
			if (!listeners.TryGetValue(eventName, out list)) return;
			foreach (Action handler in list.ToArray()) handler();
		}
	}

	/// <summary>The one scene object of type T, made when first asked for.</summary>
	public abstract class SA_Singleton<T> : EventDispatcher where T : EventDispatcher {
		static T s_instance;

		public static T instance {
			get {
				if (s_instance == null) {
					s_instance = FindObjectOfType<T>();
					if (s_instance == null) s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return s_instance;
			}
		}
	}

	public class SPFacebook : SA_Singleton<SPFacebook> {
		const string FACEBOOK_INITED = "facebook_inited";
		const string AUTHENTICATION_SUCCEEDED = "authentication_succeeded";

		public bool IsLoggedIn { get { return FB.loggedIn; } }

		public void Init() {
			dispatch(FACEBOOK_INITED);
		}

		public void Login(string scopes) {
			FB.loggedIn = true;
			Engine.Print("[Facebook] signed in (" + scopes + ")");
			dispatch(AUTHENTICATION_SUCCEEDED);
		}
	}

	public class SPTwitter : SA_Singleton<SPTwitter> {
		const string TWITTER_INITED = "twitter_inited";
		const string AUTHENTICATION_SUCCEEDED = "authentication_succeeded";
		const string POST_SUCCEEDED = "post_succeeded";
		const string POST_FAILED = "post_failed";

		/// <summary>The phone's Twitter session (kept across runs of the game, as on the phone).</summary>
		static bool authed;

		public bool IsAuthed { get { return authed; } }

		public void Init(string consumerKey, string consumerSecret) {
			dispatch(TWITTER_INITED);
		}

		public void AuthenticateUser() {
			authed = true;
			Engine.Print("[Twitter] signed in");
			dispatch(AUTHENTICATION_SUCCEEDED);
		}

		public void Post(string status, Texture2D image) {
			if (!authed) {
				Engine.Print("[Twitter] tweet refused: not signed in");
				dispatch(POST_FAILED);
				return;
			}
			Engine.Print("[Twitter] tweet posted" + (image != null ? " with image " + image.name : "") + "\n" + status);
			dispatch(POST_SUCCEEDED);
		}
	}
}
