// Stand-in for the Unity engine (headless): Input and Touch, fed only by the person at the device (Device).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds at most one touch, always finger 0 with tapCount 1, because SetTouch replaces the
    /// whole list. Unity reports every finger and counts repeated taps. A key pressed through
    /// Device reads as down for exactly the one frame that follows.
    /// </summary>
    public sealed class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;
        public static bool multiTouchEnabled { get; set; } = true;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void SetTouch(TouchPhase phase, float x, float y)
        {
            Vector2 p = default;
            p.x = x;
            p.y = y;
            touches.Clear();
            touches.Add(new Touch { fingerId = 0, position = p, phase = phase, tapCount = 1 });
        }

        internal static void PressKey(KeyCode key) => keysDown.Add(key);

        // A finger that began or moved is stationary next frame unless the device says otherwise; a lifted one is gone.
        internal static void EndFrame()
        {
            keysDown.Clear();
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touches.Count; i++)
            {
                var t = touches[i];
                t.phase = TouchPhase.Stationary;
                touches[i] = t;
            }
        }

        internal static void Clear()
        {
            touches.Clear();
            keysDown.Clear();
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Device
    {
        public static List<string> OpenedUrls { get; } = new List<string>();

        public static void Touch(TouchPhase phase, float x, float y)
        {
            Input.SetTouch(phase, x, y);
            EventSystems.Pointer.Touch(phase, x, y);
        }

        public static void Tap(float x, float y)
        {
            Touch(TouchPhase.Began, x, y);
            Engine.Frame();
            Touch(TouchPhase.Ended, x, y);
            Engine.Frame();
        }

        public static void Drag(float x1, float y1, float x2, float y2, float seconds)
        {
            Touch(TouchPhase.Began, x1, y1);
            Engine.Frame();
            int steps = Math.Max(1, (int)Math.Round(seconds * 60));
            for (int i = 1; i <= steps; i++)
            {
                Touch(TouchPhase.Moved, x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
                Engine.Frame();
            }
            Touch(TouchPhase.Ended, x2, y2);
            Engine.Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.PressKey(key);
            Engine.Frame();
        }

        public static bool Click(string objectName) => Click(GameObject.Find(objectName));

        public static bool Click(GameObject target)
        {
            var button = target == null ? null : target.GetComponent<UnityEngine.UI.Button>();
            if (button == null || !target.activeInHierarchy || !button.enabled || !button.interactable)
                return false;
            for (var t = target.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.interactable)
                    return false;
            button.onClick.Invoke();
            return true;
        }

        public static void Pause()
        {
            Engine.ForEachActive("OnApplicationPause", true);
            Engine.ForEachActive("OnApplicationFocus", false);
        }

        public static void Resume()
        {
            Engine.ForEachActive("OnApplicationPause", false);
            Engine.ForEachActive("OnApplicationFocus", true);
        }
    }
}
