using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs queued actions one at a time; each action must call the callback it receives, or the queue
/// stops.
/// </summary>
public class EventChainingManager
{
	private List<Action<OnActionCompleted>> lActionsList;

	private bool bIsActionCurrentlyPlaying;

	private Action<OnActionCompleted> aCurrentActionPlayed;

	// Waits for the callback which informs the manager that the action is finished to play the next one
	public delegate void OnActionCompleted ();

	public EventChainingManager ()
	{

		lActionsList = new List<Action<OnActionCompleted>> ();
		bIsActionCurrentlyPlaying = false;
	}

	// This will playe the action passed top the queue when previous action send the callback that it is over
	public void EnqueueAction (Action<OnActionCompleted> action)
	{
		lActionsList.Add (action);
		// If nothing is playing, the new action starts right away, inside this call.
		if (!bIsActionCurrentlyPlaying) {
			PlayNextAction ();
		}
	}

	// Calling the callback informing the chain that the event is done
	private void UserAction (OnActionCompleted callback)
	{
		callback ();
	}

	// Method that is going to be passed in action so it is called when action is done and it will call next action
	private void ActionCompletedHandler ()
	{
		bIsActionCurrentlyPlaying = false;
		// When an action calls back synchronously the next one starts recursively, so long chains
		// of immediate actions deepen the stack.
		PlayNextAction ();
	}

	// Playing action if available from all enqueued ones
	private void PlayNextAction (params object[] list)
	{
		if (lActionsList.Count > 0) {
			bIsActionCurrentlyPlaying = true;
			Action<OnActionCompleted> action = aCurrentActionPlayed = lActionsList [0];
			lActionsList.RemoveAt (0);
			// Only the running action's own callback moves the queue on; a callback from an action
			// that was running before a Reset is ignored.
			aCurrentActionPlayed (() => { if ((object)aCurrentActionPlayed == action) ActionCompletedHandler (); });
		}
	}

	public void Reset ()
	{
		// An action still running may call back later; that callback no longer starts anything.
		lActionsList.Clear ();
		bIsActionCurrentlyPlaying = false;
		aCurrentActionPlayed = null;
	}

}
