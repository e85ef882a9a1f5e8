// Stand-in for Unity's UI library: texts, images and buttons hold their state; nothing is drawn.
// The host presses a button by invoking its onClick.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke() {
            foreach (var call in calls.ToArray()) call();
        }

        /// <summary>For a prefab's copy: a listener on an object of the prefab goes to its copy.</summary>
        internal UnityEvent Remap(Dictionary<Object, Object> map) {
            var copy = new UnityEvent();
            foreach (var call in calls) {
                copy.calls.Add(call.Target is Object o && map.TryGetValue(o, out var target)
                    ? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), target, call.Method)
                    : call);
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
