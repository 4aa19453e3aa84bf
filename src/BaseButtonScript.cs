/*
 * Base class for UI buttons that ignores repeat taps. ButtonClicked sets Clicked, schedules its
 * reset after EnableClickingBuffer seconds, and then runs the overridable ButtonClickAction.
 */
using UnityEngine;

public class BaseButtonScript : MonoBehaviour
{
	protected bool Clicked = false;
	protected float EnableClickingBuffer = 0.35F;

	public void ButtonClicked()
	{
		if (Clicked)
			return;
		Clicked = true;
		// Invoke finds the method by its name, so renaming EnableClicking would leave Clicked
		// stuck at true and the button dead.
		Invoke("EnableClicking", EnableClickingBuffer);
		ButtonClickAction();
	}
	void EnableClicking()
	{
		Clicked = false;
	}

    protected virtual void ButtonClickAction()
    {
        
    }

}
