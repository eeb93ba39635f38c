// Stand-in for the Unity engine: UnityEngine.UI, .Events and .EventSystems, without drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {

	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		internal abstract UnityEventBase CloneFor(Dictionary<object, object> map);
		protected static D Rebind<D>(D d, Dictionary<object, object> map) where D : Delegate {
			object target;
			if (d.Target == null || !map.TryGetValue(d.Target, out target)) return d;
			return (D)Delegate.CreateDelegate(typeof(D), target, d.Method);
		}
	}

	public class UnityEvent : UnityEventBase {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
		internal override UnityEventBase CloneFor(Dictionary<object, object> map) {
			UnityEvent e = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (UnityAction a in listeners) e.listeners.Add(Rebind(a, map));
			return e;
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg0); }
		internal override UnityEventBase CloneFor(Dictionary<object, object> map) {
			UnityEvent<T0> e = (UnityEvent<T0>)Activator.CreateInstance(GetType());
			foreach (UnityAction<T0> a in listeners) e.listeners.Add(Rebind(a, map));
			return e;
		}
	}
}

namespace UnityEngine.EventSystems {

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

	public class PointerEventData {
		public Vector2 position;
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic {
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MaskableGraphic {
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1f;
	}

	public struct ColorBlock {
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock {
			get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f }; }
		}
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic;
		/// <summary>
		/// Falls back to the object's own Image when the target graphic is not one, unlike Unity,
		/// whose Selectable.image returns only targetGraphic as an Image.
		/// </summary>
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
		/// <summary>
		/// Does nothing here; in Unity, Select makes this the event system's selected object.
		/// </summary>
		public void Select() { }
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Selectable {
		public enum InputType { Standard, AutoCorrect, Password }
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		string value = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
		public InputType inputType;
		public Text textComponent;
		public Graphic placeholder;
		/// <summary>
		/// Never set in this stub, so it stays false; Unity's InputField reports true while the
		/// field is being edited.
		/// </summary>
		public bool isFocused { get; private set; }

		public string text {
			get { return value; }
			set {
				string old = this.value;
				this.value = value ?? "";
				if (textComponent != null) textComponent.text = this.value;
				if (old != this.value) onValueChanged.Invoke(this.value);
			}
		}
	}

	public class ScrollRect : Behaviour {
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		Vector2 normalized = new Vector2(0, 1);
		public Vector2 normalizedPosition { get { return normalized; } set { normalized = value; onValueChanged.Invoke(value); } }
		public float verticalNormalizedPosition { get { return normalized.y; } set { normalizedPosition = new Vector2(normalized.x, value); } }
	}

	public class LayoutElement : Behaviour {
		public float preferredHeight = -1, preferredWidth = -1, minHeight = -1, minWidth = -1;
	}
}
