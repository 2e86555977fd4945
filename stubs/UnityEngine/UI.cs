// Stand-in for the Unity engine, not Unity itself: the UI and event types that src/ calls. Nothing
// is drawn; the host (example/) prints the visible texts and clicks a button by its label.
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() {
            foreach (UnityAction call in listeners.ToArray()) { call(); }
        }
    }
}

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text = string.Empty;
    }

    public class Button : MonoBehaviour {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A clone gets an onClick of its own.</summary>
        internal override Component Copy() {
            Button copy = (Button)base.Copy();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }
}

// src/ names this namespace and uses nothing in it; an empty namespace is not seen from another
// assembly, so it holds the one type its name comes from.
namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour { }
}
