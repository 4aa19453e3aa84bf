/*
 * Debounced button base that runs ButtonClickAction only while Utils.IsOnline is true, and
 * otherwise opens the Cockpit no-connectivity dialog. The 0.35 second click lock is set before the
 * online check, so offline taps are throttled too. When the dialog closes, the static
 * NoConnectivityDialogClosed event fires, and it is shared by every instance.
 */
using System;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using UnityEngine;

public class BaseInternetButtonScript : MonoBehaviour
{
	protected bool Clicked = false;
	protected float EnableClickingBuffer = 0.35F;

	public static event Action NoConnectivityDialogClosed;

	public void ButtonClicked()
	{
		if (Clicked)
			return;
		Clicked = true;
		Invoke("EnableClicking", EnableClickingBuffer);
		if (Utils.IsOnline)
			ButtonClickAction();
		else
			ShowNoConnectivityDialog();
	}
	void EnableClicking()
	{
		Clicked = false;
	}

    protected virtual void ButtonClickAction()
    {

    }

	void ShowNoConnectivityDialog()
	{
		Cockpit.ShowNoConnectivityDialog(()=>
		{
			// The null check skips raising the event when it has no subscribers, because invoking
			// it then would throw.
			if(NoConnectivityDialogClosed!=null)
				NoConnectivityDialogClosed();
		});
	}
    

}
