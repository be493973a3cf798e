// Stand-in for Unity's UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems, not the
// libraries: only the members that src/ calls, plus a way for the scene to add persistent listeners.
// Clicks are routed by Engine.Click.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Persistent listeners (set in the scene, by object and method name) are copied with a prefab;
    /// listeners added at run time are not.
    /// </summary>
    public class UnityEvent
    {
        List<(Object target, string method)> persistent = new List<(Object, string)>();
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.RemoveAll(added => added == call);

        public void AddPersistentListener(Object target, string method) => persistent.Add((target, method));

        public void Invoke()
        {
            foreach (var (target, method) in persistent.ToArray())
                if (target != null)
                    Engine.Send(target, method);
            foreach (var call in calls.ToArray())
                call();
        }

        internal UnityEvent Copy(Dictionary<Object, Object> map) => new UnityEvent
        {
            persistent = persistent.Select(p => (Object.Mapped(p.target, map), p.method)).ToList()
        };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour, IPointerDownHandler
    {
        public bool interactable = true;

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
