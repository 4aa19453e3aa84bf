/*
 * Toggles the button between two sprites on each click: index 0 while toggled on and index 1 while
 * off, so the first click shows index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GodMode : MonoBehaviour {

    public Sprite[] ButtonsImages;
    bool Clicked = false;

    public void OnButtonClicked()
    {
        Clicked = !Clicked;

        if (Clicked)
        {
            GetComponent<Button>().image.sprite = ButtonsImages[0];
        }
        else
        {
            GetComponent<Button>().image.sprite = ButtonsImages[1];
        }
    }
}
