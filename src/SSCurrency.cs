using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows or hides the price label and sets its text. The given colour is applied only when
/// InitSSCurrency enabled dynamic colour.
/// </summary>
public class SSCurrency : MonoBehaviour
{
    public Text SSCurrency_Text;
    bool SSCurrency_DynamicColor;

    public void InitSSCurrency(bool dynamicColor)
    {
        SSCurrency_DynamicColor = dynamicColor;
    }

    public void SetCurrencyValue(bool isActive, string text, Color color, int fontSize, Vector3 position)
    {
        SSCurrency_Text.gameObject.SetActive(isActive);
        SSCurrency_Text.text = text;

        // The flag defaults to false, so without InitSSCurrency(true) the label keeps its own
        // colour.
        if (SSCurrency_DynamicColor)
            SSCurrency_Text.color = color;
    }
}
