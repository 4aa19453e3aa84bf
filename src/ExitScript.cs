/*
 * Shows an exit confirmation when Escape is pressed. Update sets showQuit on the key press if no
 * popup is open; on the next frame it raises QuitButtonPressedEvent and opens the dialog.
 * onDialogClose quits for button id "1" and otherwise clears isQuitPopupShowing so Escape works
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRANative;

public class ExitScript : MonoBehaviour
{
	private bool showQuit;
	private bool isQuitPopupShowing;
	private static Dictionary<string, int> agp;

	public static event Action QuitButtonPressedEvent;

	private void Update ()
	{
		if (showQuit) {
			showQuit = false;

			if (QuitButtonPressedEvent != null) {
				QuitButtonPressedEvent ();
			}

			ShowQuitDialog ();

		}
		// The key check comes after the showQuit block, so the dialog opens one frame after the
		// press.
		if (Input.GetKeyDown (KeyCode.Escape) && !isQuitPopupShowing) {

			isQuitPopupShowing = true;
			showQuit = true;
		}
	}

	private void ShowQuitDialog ()
	{
		Cockpit.WillLeaveForActions ();
		SingletonGO<DialogManager>.Instance.Dialog ("Exit", "Are you sure you want to exit?", "No", "Yes", onDialogClose);
	}

	private void onDialogClose (string clickedBtnId)
	{
		switch (clickedBtnId) {
		case "1":
			Application.Quit ();
			break;
		default:
			// Any id other than "1" closes the popup without quitting.
			isQuitPopupShowing = false;
			break;
		}
	}
}
