// Stand-in for Unity UI (Canvas, CanvasGroup, UnityEngine.UI Text, Image and Button, UnityEvent,
// EventSystem): nothing is drawn; the components keep their values and a Button's onClick calls
// its listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine {

	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Component {
		public float alpha = 1f;
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		/// <summary>Calls the listeners there were when it began.</summary>
		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.EventSystems {

	public class EventSystem : Behaviour {
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour {
		/// <summary>Listeners added by code; a clone starts with none.</summary>
		[NonSerialized] UnityEvent m_onClick = new UnityEvent();

		public UnityEvent onClick { get { return m_onClick; } }
		/// <summary>The Image on the same object.</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}
}
