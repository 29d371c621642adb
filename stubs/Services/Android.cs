// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): the phone's Java side. Each
// call the game makes is answered from AndroidDevice, a small table the host may set (this app's
// bundle id, the installed packages and their install times); toasts print.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>The phone, as its Java side answers. The host may change it.</summary>
	public static class AndroidDevice {
		/// <summary>This app's package name.</summary>
		public static string bundleId = "com.example.baseball";

		/// <summary>The installed packages (this app included) and their install times, in
		/// milliseconds since 1970.</summary>
		public static readonly Dictionary<string, long> installed = new Dictionary<string, long> {
			{ "com.example.baseball", 1420070400000L },	// 2015-01-01: this app
			{ "com.example.golf", 1422748800000L },		// 2015-02-01: installed after this app
			{ "com.example.fishing", 1388534400000L },	// 2014-01-01: installed before this app
		};

		/// <summary>One Java call: the method's name and its arguments.</summary>
		internal static object Answer(string method, object[] args) {
			switch (method) {
				case "currentActivity":
					return new AndroidJavaObject("android.app.Activity");
				case "SetContext":
					return null;
				case "getBundleId":
					return bundleId;
				case "installTimeFromPackageName": {
					long time;
					return installed.TryGetValue((string)args[0], out time) ? time : 0L;
				}
				case "ShowToastUI":
					Engine.Print("[Toast] " + args[0]);
					return null;
				case "getPackageManager":
					return new AndroidJavaObject("android.content.pm.PackageManager");
				case "getLaunchIntentForPackage":
					// Android answers null for a package that is not installed.
					return installed.ContainsKey((string)args[0]) ? new AndroidJavaObject("android.content.Intent") : null;
				default:
					throw new InvalidOperationException("No Java method " + method + " on this phone");
			}
		}
	}

	public class AndroidJavaObject {
		internal readonly string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName, params object[] args) {
			return (T)AndroidDevice.Answer(methodName, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) {
			return (T)AndroidDevice.Answer(fieldName, new object[0]);
		}

		public void CallStatic(string methodName, params object[] args) {
			AndroidDevice.Answer(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return (T)AndroidDevice.Answer(methodName, args);
		}
	}
}
