using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRANative
{
    /// <summary>
    /// The device's native dialog; a null button1 gives a one-button dialog. Calls back with the
    /// clicked button's index, "0" or "1".
    /// </summary>
    public class DialogManager : SingletonGO<DialogManager>
    {
        public delegate void OnDialogClosed(string buttonIndex);

        public void Dialog(string title, string message, string button0, string button1, OnDialogClosed callback)
        {
            var buttons = button1 == null ? new[] { button0 } : new[] { button0, button1 };
            NativeDialog.Show(title, message, buttons, index =>
            {
                if (callback != null)
                    callback(index.ToString());
            });
        }
    }
}
