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
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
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
        public Button.ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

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
    }
}
