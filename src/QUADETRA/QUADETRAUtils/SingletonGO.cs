using UnityEngine;

namespace QUADETRA.QUADETRAUtils
{
    public class SingletonGO<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        // The scene's object, or a new object carrying T when the scene has none.
        public static T Instance
        {
            get
            {
                if (!instance)
                    instance = FindObjectOfType<T>();
                if (!instance)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }
}
