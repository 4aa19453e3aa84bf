// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: engcore). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
#pragma warning disable
namespace UnityEngine
{
    public class Object
    {
        public string name { get { throw null; } set { } }
        public int GetInstanceID() { throw null; }
        public static implicit operator bool(Object exists) { throw null; }
        public static Object Instantiate(Object original) { throw null; }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { throw null; }
        public static void Destroy(Object obj) { }
        public static void DontDestroyOnLoad(Object target) { }
        public static T FindObjectOfType<T>() { throw null; }
    }
    public class Component : Object
    {
        public GameObject gameObject { get { throw null; } set { } }
        public Transform transform { get { throw null; } set { } }
        public string tag { get { throw null; } set { } }
        public T GetComponent<T>() { throw null; }
        public T GetComponentInChildren<T>() { throw null; }
        public T[] GetComponentsInChildren<T>() { throw null; }
    }
    public class Behaviour : Component
    {
        public bool enabled { get { throw null; } set { } }
    }
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { }
        public void CancelInvoke(string methodName) { }
        public Coroutine StartCoroutine(IEnumerator routine) { throw null; }
        public Coroutine StartCoroutine(string methodName) { throw null; }
        public void StopCoroutine(string methodName) { }
    }
    public sealed class GameObject : Object
    {
        public GameObject() { }
        public GameObject(string name) { }
        public GameObject(string name, params Type[] components) { }
        public Component AddComponent(Type componentType) { throw null; }
        public bool activeSelf { get { throw null; } }
        public bool activeInHierarchy { get { throw null; } }
        public Transform transform { get { throw null; } set { } }
        public GameObject gameObject { get { throw null; } set { } }
        public string tag { get { throw null; } set { } }
        public int layer { get { throw null; } set { } }
        public T GetComponent<T>() { throw null; }
        public T AddComponent<T>() { throw null; }
        public void SetActive(bool value) { }
        public static GameObject Find(string name) { throw null; }
        public static GameObject FindGameObjectWithTag(string tag) { throw null; }
    }
    public class Transform : Component, System.Collections.IEnumerable
    {
        public Vector3 position { get { throw null; } set { } }
        public Vector3 localPosition { get { throw null; } set { } }
        public Vector3 localScale { get { throw null; } set { } }
        public Vector3 eulerAngles { get { throw null; } set { } }
        public Vector3 localEulerAngles { get { throw null; } set { } }
        public Quaternion localRotation { get { throw null; } set { } }
        public Transform parent { get { throw null; } set { } }
        public Transform GetChild(int index) { throw null; }
        public Transform FindChild(string name) { throw null; }
        public void SetParent(Transform parent) { }
        public IEnumerator GetEnumerator() { throw null; }
    }
    public sealed class RectTransform : Transform
    {
        public Vector2 pivot { get { throw null; } set { } }
        public Vector2 anchoredPosition { get { throw null; } set { } }
    }
    public sealed class Coroutine
    {
    }
    public class AsyncOperation
    {
        public bool allowSceneActivation { get { throw null; } set { } }
        public float progress { get { throw null; } set { } }
    }
    public class ScriptableObject : Object
    {
    }
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
        public void Play(string stateName) { }
        public void Stop() { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { throw null; }
    }
    public struct AnimatorStateInfo
    {
        public bool IsName(string name) { throw null; }
    }
    public sealed class Time
    {
        public static float time { get { throw null; } set { } }
        public static float deltaTime { get { throw null; } set { } }
        public static float timeScale { get { throw null; } set { } }
        public static float realtimeSinceStartup { get { throw null; } set { } }
    }
    public sealed class Screen
    {
        public static int width { get { throw null; } set { } }
        public static int height { get { throw null; } set { } }
    }
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { throw null; } set { } }
        public Vector3 ScreenToWorldPoint(Vector3 position) { throw null; }
    }
    public sealed class Input
    {
        public static int touchCount { get { throw null; } set { } }
        public static bool multiTouchEnabled { get { throw null; } set { } }
        public static Touch GetTouch(int index) { throw null; }
        public static bool GetKeyDown(KeyCode key) { throw null; }
    }
    public struct Touch
    {
        public int fingerId { get { throw null; } set { } }
        public Vector2 position { get { throw null; } set { } }
        public TouchPhase phase { get { throw null; } set { } }
        public int tapCount { get { throw null; } set { } }
    }
    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled,
    }
    public enum KeyCode
    {
        Escape,
    }
    public sealed class Application
    {
        public static int targetFrameRate { get { throw null; } set { } }
        public static ThreadPriority backgroundLoadingPriority { get { throw null; } set { } }
        public static string persistentDataPath { get { throw null; } set { } }
        public static string streamingAssetsPath { get { throw null; } set { } }
        public static void Quit() { }
        public static void OpenURL(string url) { }
        public static string productName { get { throw null; } }
    }
    public enum ThreadPriority
    {
        High,
    }
    public sealed class Debug
    {
        public static void LogError(object message) { }
        public static void Log(object message) { }
    }
    public sealed class Resources
    {
        public static T Load<T>(string path) { throw null; }
        public static T[] LoadAll<T>(string path) { throw null; }
    }
    public sealed class PlayerPrefs
    {
        public static int GetInt(string key) { throw null; }
        public static void SetInt(string key, int value) { }
        public static string GetString(string key) { throw null; }
        public static void SetString(string key, string value) { }
        public static void Save() { }
    }
    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { throw null; } set { } }
    }
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get { throw null; } set { } }
        public void AddForce(Vector2 force, ForceMode2D mode) { }
        public void AddTorque(float torque, ForceMode2D mode) { }
    }
    public enum ForceMode2D
    {
        Impulse,
    }
    public class Collider2D : Behaviour
    {
        public Bounds bounds { get { throw null; } set { } }
    }
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get { throw null; } set { } }
    }
    public sealed class PolygonCollider2D : Collider2D
    {
    }
    public class Collision2D
    {
        public GameObject gameObject { get { throw null; } set { } }
    }
    public struct RaycastHit2D
    {
    }
    public class Physics2D
    {
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask) { throw null; }
    }
    public struct LayerMask
    {
        public static int GetMask(params string[] layerNames) { throw null; }
    }
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }
    public sealed class HideInInspector : System.Attribute
    {
    }
}
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { throw null; }
    }
}
