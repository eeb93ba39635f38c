// Stand-in for the Unity engine: the built-in components the scripts use (no rendering, no sound):
// Animator keeps its parameters and runs the calls a layout registers on them, as animation events would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly List<Tuple<string, object, float, Action>> events = new List<Tuple<string, object, float, Action>>();
		// the controller's default state, played when the Animator is enabled; the layout registers its events with On
		public string defaultState;
		void OnEnable() { if (defaultState != null) Play(defaultState); }

		// the layout's part: when the parameter is set (to that value, if one is given), run the call a little later
		public void On(string parameter, Action action, float delay = 0.25f) { events.Add(Tuple.Create(parameter, (object)null, delay, action)); }
		public void On(string parameter, bool value, Action action, float delay = 0.25f) { events.Add(Tuple.Create(parameter, (object)value, delay, action)); }

		void Set(string name, object value) {
			parameters[name] = value;
			foreach (var e in events.Where(e => e.Item1 == name && (e.Item2 == null || e.Item2.Equals(value))).ToList()) {
				Player.Later(e.Item3, this, e.Item4, false);
			}
		}
		public void SetTrigger(string name) { Set(name, true); }
		public void SetBool(string name, bool value) { Set(name, value); }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }
		public void Play(string state) { Set(state, true); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public void Play() { }
		public void PlayOneShot(AudioClip c) { }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
	}

	public class Canvas : Behaviour {
		public bool overrideSorting;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[4];
		public Color[] colors = new Color[4];
	}
	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color = Color.white;
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
	}

	public class Font : Object { }

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Sprite() : this(new Texture2D(1, 1)) { }
		Sprite(Texture2D texture) { this.texture = texture; rect = new Rect(0, 0, texture.width, texture.height); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture) { rect = rect }; }
	}

	public static class RectTransformUtility {
		// screen space is the layout's space here: the rectangle around the transform's position
		public static bool RectangleContainsScreenPoint(RectTransform rt, Vector2 screenPoint, Camera cam) {
			Rect r = rt.rect;
			Vector3 p = rt.position;
			return new Rect(p.x + r.x, p.y + r.y, r.width, r.height).Contains(screenPoint);
		}
	}
}
