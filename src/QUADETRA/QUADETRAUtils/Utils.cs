namespace QUADETRA.QUADETRAUtils
{
    /// <summary>
    /// IsOnline creates a new InternetChecker on every read and returns its answer.
    /// </summary>
    public class Utils
    {
        public static bool IsOnline
        {
            get { return new InternetChecker().IsOnline(); }
        }
    }
}
