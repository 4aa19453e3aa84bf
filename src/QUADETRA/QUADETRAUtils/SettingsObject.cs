namespace QUADETRA.QUADETRAUtils
{
    // Settings carry their defaults in the field initializers of T.
    public class SettingsObject<T> : Singleton<T> where T : new()
    {
    }
}
