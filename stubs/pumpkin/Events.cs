// Stand-in for uniSWF's events (pumpkin.events): CEvent, MouseEvent and the listener lists that
// every display object carries.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace pumpkin.events {

	public class CEvent {
		public const string ENTER_FRAME = "ENTER_FRAME";

		public string type;
		/// <summary>The object the event happened on (the hit clip for a mouse event).</summary>
		public object target;
		/// <summary>The object whose listener is running now.</summary>
		public object currentTarget;

		public CEvent(string type) { this.type = type; }
	}

	public class MouseEvent : CEvent {
		public const string CLICK = "click";
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_UP = "mouseUp";

		public MouseEvent(string type) : base(type) { }
	}

	public class EventDispatcher {
		public delegate void Listener(CEvent e);

		Dictionary<string, List<Listener>> listeners;

		/// <summary>Adding the same listener twice for a type keeps one.</summary>
		public void addEventListener(string type, Listener listener) {
			if (listeners == null) listeners = new Dictionary<string, List<Listener>>();
			List<Listener> list;
			if (!listeners.TryGetValue(type, out list)) listeners[type] = list = new List<Listener>();
			if (!list.Contains(listener)) list.Add(listener);
		}

		public void removeEventListener(string type, Listener listener) {
			List<Listener> list;
			if (listeners != null && listeners.TryGetValue(type, out list)) list.Remove(listener);
		}

		internal bool hasListeners(string type) {
			List<Listener> list;
			return listeners != null && listeners.TryGetValue(type, out list) && list.Count > 0;
		}

		/// <summary>Calls this object's listeners for e.type as they were when the call began, so
		/// listeners may add or remove listeners. An exception is logged and the others still run.</summary>
		internal void invoke(CEvent e) {
			List<Listener> list;
			if (listeners == null || !listeners.TryGetValue(e.type, out list) || list.Count == 0) return;
			e.currentTarget = this;
			foreach (Listener l in list.ToArray()) {
				try {
					l(e);
				} catch (Exception ex) {
					Debug.LogException(ex);
				}
			}
		}
	}
}
