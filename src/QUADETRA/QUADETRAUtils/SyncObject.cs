namespace QUADETRA.QUADETRAUtils
{
    // The object already in the scene; never created.
    public class SyncObject<T> where T : UnityEngine.Object
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (!instance)
                    instance = UnityEngine.Object.FindObjectOfType<T>();
                return instance;
            }
        }
    }
}
