// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: engdata). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
#pragma warning disable
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { }
        public static Vector2 zero { get { throw null; } set { } }
        public float magnitude { get { throw null; } set { } }
        public Vector2 normalized { get { throw null; } set { } }
        public static Vector2 operator *(Vector2 a, float d) { throw null; }
        public static Vector2 operator /(Vector2 a, float d) { throw null; }
        public static implicit operator Vector2(Vector3 v) { throw null; }
        public static implicit operator Vector3(Vector2 v) { throw null; }
    }
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { }
        public Vector3(float x, float y) { }
        public static Vector3 zero { get { throw null; } set { } }
        public static float Distance(Vector3 a, Vector3 b) { throw null; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { throw null; }
        public static Vector3 operator *(Vector3 a, float d) { throw null; }
        public static bool operator ==(Vector3 lhs, Vector3 rhs) { throw null; }
        public static bool operator !=(Vector3 lhs, Vector3 rhs) { throw null; }
    }
    public struct Quaternion
    {
        public float x, y, z, w; // needed by engcore (Transform.localRotation)
        public static Quaternion identity { get { throw null; } set { } }
        public static Quaternion Euler(float x, float y, float z) { throw null; }
    }
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public Color(float r, float g, float b, float a) { }
    }
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public Color32(byte r, byte g, byte b, byte a) { }
        public static implicit operator Color32(Color c) { throw null; }
        public static implicit operator Color(Color32 c) { throw null; }
    }
    public struct Bounds
    {
        public Vector3 center { get { throw null; } set { } }
        public Vector3 size { get { throw null; } set { } }
        public Vector3 extents { get { throw null; } set { } }
    }
    public struct Mathf
    {
        public const float Deg2Rad = default;
        public static float Abs(float f) { throw null; }
        public static float Clamp(float value, float min, float max) { throw null; }
        public static int Clamp(int value, int min, int max) { throw null; }
        public static float Sin(float f) { throw null; }
        public static float Cos(float f) { throw null; }
        public static float Lerp(float a, float b, float t) { throw null; }
        public static float Min(params float[] values) { throw null; }
        public static int RoundToInt(float f) { throw null; }
    }
    public sealed class Random
    {
        public static float Range(float min, float max) { throw null; }
        public static int Range(int min, int max) { throw null; }
    }
    public class Renderer : Component
    {
        public bool enabled { get { throw null; } set { } }
        public Material material { get { throw null; } set { } }
        public string sortingLayerName { get { throw null; } set { } }
        public int sortingOrder { get { throw null; } set { } }
    }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get { throw null; } set { } }
        public Color color { get { throw null; } set { } }
    }
    public sealed class Sprite : Object
    {
    }
    public class Material : Object
    {
        public Color color { get { throw null; } set { } }
    }
    public sealed class AudioClip : Object
    {
    }
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get { throw null; } set { } }
        public float volume { get { throw null; } set { } }
        public bool isPlaying { get { throw null; } set { } }
        public void Play() { }
        public void Stop() { }
        public void Pause() { }
    }
    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get { throw null; } set { } }
    }
    public sealed class ParticleSystem : Component
    {
        public Color startColor { get { throw null; } set { } }
        public void Play() { }
    }
    public sealed class CanvasGroup : Component
    {
        public bool interactable { get { throw null; } set { } }
    }
    public class AndroidJavaObject : System.IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw null; }
        public FieldType GetStatic<FieldType>(string fieldName) { throw null; }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw null; }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get { throw null; } set { } }
    }
    public class Text : Graphic
    {
        public virtual string text { get { throw null; } set { } }
    }
    public class Image : Graphic
    {
        public Sprite sprite { get { throw null; } set { } }
        public float fillAmount { get { throw null; } set { } }
        public void SetNativeSize() { }
    }
    public class Selectable : UIBehaviour
    {
        public bool interactable { get { throw null; } set { } }
        public Image image { get { throw null; } set { } }
    }
    public class Button : Selectable
    {
        public Button.ButtonClickedEvent onClick { get { throw null; } set { } }
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get { throw null; } set { } }
        public bool horizontal { get { throw null; } set { } }
        public bool inertia { get { throw null; } set { } }
        public float decelerationRate { get { throw null; } set { } }
        public Vector2 velocity { get { throw null; } set { } }
    }
}
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        public void AddListener(UnityAction call) { }
        public void Invoke() { } // needed by engcore (Device.Click)
    }
}
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
namespace UnityEngine
{
    public static class Social
    {
        public static UnityEngine.SocialPlatforms.ILocalUser localUser { get { throw null; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { }
        public static void ShowLeaderboardUI() { }
    }
}
namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope
    {
        AllTime,
    }
}
