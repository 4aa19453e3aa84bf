using System;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.QUADETRANative;

namespace QUADETRA.QUADETRAGifts
{
    /// <summary>
    /// Tells the player, once per gift, when the next one will be ready; raises
    /// OnBeforePresentingDialog before the dialog opens.
    /// </summary>
    public class GiftLocalNotificationExtension
    {
        public static event Action OnBeforePresentingDialog;

        public static void GiftCollected(string name, TimeSpan interval)
        {
            string shownKey = "Gift_" + name + "_NotificationShown";
            if (ExtendedPlayerPrefs.GetBool(shownKey, false))
                return;
            ExtendedPlayerPrefs.SetBool(shownKey, true);
            ExtendedPlayerPrefs.Flush();
            if (OnBeforePresentingDialog != null)
                OnBeforePresentingDialog();
            DialogManager.Instance.Dialog("Free Gift", "Your next gift will be ready in " + interval + ". We will let you know!", "OK", null, null);
        }
    }
}
