namespace QUADETRA.QUADETRAUtils
{
    // Settings carry their defaults in the field initializers of T.
    public class SettingsObject<T> where T : new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = new T();
                return instance;
            }
        }
    }
}
