// Stand-in for the Unity engine's native bridges: AndroidJavaClass / AndroidJavaObject and
// Analytics print the calls made (a share intent shows its action, type, text and file).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			if (className != "android.content.Intent" || args.Length > 0) Debug.Log("Android: new " + className + "(" + Describe(args) + ")");
		}
		// a class, or an object that a call or a static field hands back: printed where it is used, not when made
		protected AndroidJavaObject(string className, bool quiet) { this.className = className; }

		internal static string Describe(object[] args) {
			return string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.ToString() : a is string s ? "\"" + s + "\"" : Convert.ToString(a)));
		}

		public void Call(string method, params object[] args) { Debug.Log("Android: " + this + "." + method + "(" + Describe(args) + ")"); }
		public T Call<T>(string method, params object[] args) {
			Call(method, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
		}
		public void CallStatic(string method, params object[] args) { Debug.Log("Android: " + className + "." + method + "(" + Describe(args) + ")"); }
		public T CallStatic<T>(string method, params object[] args) {
			CallStatic(method, args);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + method + "(" + Describe(args) + ")", true);
			return default(T);
		}
		// a static field: its Java name, as the constants of Intent are read
		public T GetStatic<T>(string field) {
			if (typeof(T) == typeof(string)) return (T)(object)(className + "." + field);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field, true);
			return default(T);
		}
		public override string ToString() { return className; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", (eventData ?? new Dictionary<string, object>()).Select(kv => kv.Key + ": " + kv.Value)) + "}");
		}
	}
}

namespace UnityEngine.SceneManagement {
	// the scripts only name the namespace
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser { }
}
