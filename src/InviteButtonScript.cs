/*
 * Invite button that, when online, tells Cockpit the app will leave, fills the message variables
 * in InviteText, and opens the share view.
 */
using UnityEngine;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using Prime31;

public class InviteButtonScript : BaseInternetButtonScript 
{
    public string InviteText = "#[Game Name] by Nimbus Studio";
    protected override void ButtonClickAction()
    {
        Cockpit.WillLeaveForActions();
        // The filled text replaces the field, so later clicks start from the already filled text.
        InviteText = CockpitPrefs.ReplaceMessageVars(InviteText);
        PlanktonsProductUtils.ShowInviteView(InviteText);		
    }
}
