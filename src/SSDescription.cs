using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows or hides the description label and sets its text. The given colour is used only when
/// InitSSDescription enabled dynamic colour.
/// </summary>
public class SSDescription : MonoBehaviour
{
    public Text SSDescription_Text;
    bool SSDescription_DynamicColor;

    public void InitSSDescription(bool dynamicColor)
    {
        SSDescription_DynamicColor = dynamicColor;
    }

    public void SetDescriptionText(bool isActive, string text, Color color, int fontSize, Vector3 position)
    {
        SSDescription_Text.gameObject.SetActive(isActive);
        SSDescription_Text.text = text;

        // The flag defaults to false, so without InitSSDescription(true) the label keeps the
        // colour set on it in the editor.
        if (SSDescription_DynamicColor)
            SSDescription_Text.color = color;
    }
}
