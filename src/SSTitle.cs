/*
 * Puts a skin's title into a UI Text and shows or hides that Text. The given colour is applied
 * only after InitSSText(true); otherwise the Text keeps its own colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSTitle : MonoBehaviour
{
    public Text SSTitle_Text;
    bool SSTitle_DynamicColor;

    public void InitSSText(bool dynamicColor)
    {
        SSTitle_DynamicColor = dynamicColor;
    }

    public void SetTitleText(bool isActive, string text, Color color, int fontSize, Vector3 position)
    {
        SSTitle_Text.gameObject.SetActive(isActive);
        SSTitle_Text.text = text;

        if (SSTitle_DynamicColor)
            SSTitle_Text.color = color;
    }
}
