// Skeleton (owner: engcore): the stand-in's own host-facing API (see /work/CONTRACT.md). Replace with the real code.
using System;
using System.Collections.Generic;
#pragma warning disable
namespace UnityEngine
{
    public static class Engine
    {
        public static event Action<float, float> OnFrame;
        public static event Action OnReset;
        public static bool HasQuit { get { throw null; } }
        public static int FrameCount { get { throw null; } }
        public static void Reset() { }
        public static void Frame() { }
        public static void Run(float seconds) { }
        public static bool RunUntil(Func<bool> condition, float maxSeconds) { throw null; }
        public static void SetScreen(int width, int height) { }
    }
    public static class Device
    {
        public static List<string> OpenedUrls { get { throw null; } }
        public static void Touch(TouchPhase phase, float x, float y) { }
        public static void Tap(float x, float y) { }
        public static void Drag(float x1, float y1, float x2, float y2, float seconds) { }
        public static void Key(KeyCode key) { }
        public static bool Click(string objectName) { throw null; }
        public static bool Click(GameObject target) { throw null; }
        public static void Pause() { }
        public static void Resume() { }
    }
    public static class AnimatorEvents
    {
        public static void AddEvent(this Animator animator, string triggerOrState, float seconds, GameObject target, string message) { }
    }
}
namespace UnityEngine.SceneManagement
{
    public static class SceneRegistry
    {
        public static void Register(string name, Action builder) { }
        public static void LoadScene(string name) { }
    }
}
