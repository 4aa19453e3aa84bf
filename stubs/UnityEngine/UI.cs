// Stands in for Unity's UI library (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems); components keep state and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerDown = 2,
        PointerClick = 4,
        Drag = 5,
        BeginDrag = 13,
        EndDrag = 14,
    }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers { get; } = new List<Entry>();

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
    }

    // The finger's events go to the topmost active UI object under it (inside its rect) with an EventTrigger or a ScrollRect.
    internal static class Pointer
    {
        static GameObject pressed;
        static bool dragged;
        static Vector3 last;

        /// <summary>
        /// This differs from Unity's event system in three ways: a release always clicks the
        /// pressed object wherever the finger ends, any movement starts a drag with no threshold,
        /// and no PointerDown's matching PointerUp is sent.
        /// </summary>
        internal static void Touch(TouchPhase phase, float x, float y)
        {
            var at = new Vector3(x, y);
            if (phase == TouchPhase.Began)
            {
                pressed = Hit(at);
                dragged = false;
                Send(EventTriggerType.PointerDown, at);
            }
            else if (phase == TouchPhase.Moved)
            {
                if (!dragged)
                    Send(EventTriggerType.BeginDrag, at);
                dragged = true;
                Send(EventTriggerType.Drag, at);
            }
            else if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
            {
                Send(dragged ? EventTriggerType.EndDrag : EventTriggerType.PointerClick, at);
                pressed = null;
            }
            last = at;
        }

        static void Send(EventTriggerType type, Vector3 at)
        {
            if (pressed == null)
                return;
            pressed.GetComponent<UnityEngine.UI.ScrollRect>()?.Drag(type, last, at);
            if (pressed.GetComponent<EventTrigger>() is EventTrigger trigger)
                foreach (var entry in trigger.triggers.ToArray())
                    if (entry.eventID == type)
                        entry.callback.Invoke(new BaseEventData());
        }

        static GameObject Hit(Vector3 screen)
        {
            GameObject hit = null;
            var cam = Camera.main;
            foreach (var root in Engine.objects.ToArray())
                if (cam != null && root.transform.parent == null)
                    foreach (var b in root.transform.GetComponentsInChildren<MonoBehaviour>())
                        if ((b is EventTrigger || b is UnityEngine.UI.ScrollRect) && b.enabled && b.transform is RectTransform r)
                        {
                            Vector3 p = r.InverseTransformPoint(cam.ScreenToWorldPoint(screen));
                            Vector2 size = r.sizeDelta, pivot = r.pivot;
                            if (Math.Abs(p.x - (0.5f - pivot.x) * size.x) <= size.x / 2 && Math.Abs(p.y - (0.5f - pivot.y) * size.y) <= size.y / 2)
                                hit = b.gameObject;
                        }
            return hit;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color graphicColor = Color.white;

        public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
    }

    public class Text : Graphic
    {
        string shown = "";

        public virtual string text { get { return shown; } set { shown = value; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;

        // There is no layout to resize.
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        Image targetImage;

        public bool interactable { get; set; } = true;
        // The Image on the same object unless one was set.
        public Image image { get { return targetImage ?? GetComponent<Image>(); } set { targetImage = value; } }
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Touches never reach a Button, so onClick fires only when code invokes it, and
        /// interactable is never checked, unlike a Unity Button.
        /// </summary>
        public Button.ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public Vector2 velocity { get; set; }
        bool dragging;
        float lastX;

        // A drag moves the content along x by the finger's way in the content's parent.
        internal void Drag(EventTriggerType type, Vector3 from, Vector3 to)
        {
            dragging = type == EventTriggerType.BeginDrag || type == EventTriggerType.Drag;
            if (type != EventTriggerType.Drag || !horizontal || content == null)
                return;
            var cam = Camera.main;
            float dx = content.parent.InverseTransformPoint(cam.ScreenToWorldPoint(to)).x - content.parent.InverseTransformPoint(cam.ScreenToWorldPoint(from)).x;
            content.anchoredPosition = new Vector2(content.anchoredPosition.x + dx, content.anchoredPosition.y);
        }

        // The content's speed while dragged; after release it goes on and slows down when inertia is on.
        void LateUpdate()
        {
            if (content == null)
                return;
            float dt = Time.unscaledDeltaTime, x = content.anchoredPosition.x;
            if (dragging)
                velocity = new Vector2((x - lastX) / dt, 0);
            else if (inertia)
            {
                velocity = velocity * (float)Math.Pow(decelerationRate, dt);
                content.anchoredPosition = new Vector2(x += velocity.x * dt, content.anchoredPosition.y);
            }
            else
                velocity = Vector2.zero;
            lastX = x;
        }
    }
}
