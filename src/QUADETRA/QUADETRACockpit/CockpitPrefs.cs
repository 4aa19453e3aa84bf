using UnityEngine;

namespace QUADETRA.QUADETRACockpit
{
    /// <summary>
    /// Replaces every #[Game Name] placeholder in a message with the app's product name. All other
    /// text is returned unchanged.
    /// </summary>
    public class CockpitPrefs
    {
        public static string ReplaceMessageVars(string message)
        {
            return message.Replace("#[Game Name]", Application.productName);
        }
    }
}
