/*
 * Fades a UI Text, SpriteRenderer or Image on the same object by the slider's minimum distance. It
 * is fully opaque at distance zero and transparent once the distance reaches the skin distance
 * divided by the region factor. Awake picks the component and the factor once, and Update rewrites
 * only the alpha each frame from values read on the SSManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using QUADETRA;

public class SSEffectOpacity : MonoBehaviour
{
    public SSEffectRegion SSEffect_Region;
    /// <summary>
    /// Full, Half and Quarter map to factors 2, 4 and 8, so each step halves the distance over
    /// which the fade runs.
    /// </summary>
    public enum SSEffectRegion { Full, Half, Quarter }
    int SSEffect_RegionFactor;

    SpriteRenderer SSEffect_SpriteRenderer;

    Text SSEffect_Text;
    Image SSEffect_Image;

    enum TargetObjectType { SSSpriteRenderer, SSText, SSImage }
    TargetObjectType SSEffect_TargetType;

    /// <summary>
    /// The checks run in this order, so when several components are present the last match wins:
    /// Image over SpriteRenderer over Text.
    /// </summary>
    void Awake()
    {
        if (GetComponent<Text>() != null)
        {
            SSEffect_Text = GetComponent<Text>();
            SSEffect_TargetType = TargetObjectType.SSText;
        }

        if (GetComponent<SpriteRenderer>() != null)
        {
            SSEffect_SpriteRenderer = GetComponent<SpriteRenderer>();
            SSEffect_TargetType = TargetObjectType.SSSpriteRenderer;
        }

        if (GetComponent<Image>() != null)
        {
            SSEffect_Image = GetComponent<Image>();
            SSEffect_TargetType = TargetObjectType.SSImage;
        }

        SetRegion();
    }

    /// <summary>
    /// Runs only from Awake, so changing SSEffect_Region at runtime has no effect.
    /// </summary>
    void SetRegion()
    {
        switch (SSEffect_Region)
        {
            case SSEffectRegion.Full:
                SSEffect_RegionFactor = 2;
                break;
            case SSEffectRegion.Half:
                SSEffect_RegionFactor = 4;
                break;
            case SSEffectRegion.Quarter:
                SSEffect_RegionFactor = 8;
                break;
        }
    }

    void Update()
    {
        ClampOpacity();
    }

    void ClampOpacity()
    {
        // With a skin distance of 400 and Full (factor 2) the divisor is 200, so a min distance of
        // 50 gives 0.25 and alpha becomes 0.75; any distance of 200 or more gives alpha 0.
        var _TargetAlpha = Mathf.Clamp(Mathf.Abs(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SliderInfo.SS_SliderHolder.SSSlider_MinDistance) / (QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / SSEffect_RegionFactor), 0f, 1f);
        _TargetAlpha = 1 - _TargetAlpha;

        if (SSEffect_TargetType == TargetObjectType.SSText)
        {
            SSEffect_Text.color = new Color(SSEffect_Text.color.r, SSEffect_Text.color.g, SSEffect_Text.color.b, _TargetAlpha);
        }

        if (SSEffect_TargetType == TargetObjectType.SSSpriteRenderer)
        {
            SSEffect_SpriteRenderer.color = new Color(SSEffect_SpriteRenderer.color.r, SSEffect_SpriteRenderer.color.g, SSEffect_SpriteRenderer.color.b, _TargetAlpha);
        }

        if (SSEffect_TargetType == TargetObjectType.SSImage)
        {
            SSEffect_Image.color = new Color(SSEffect_Image.color.r, SSEffect_Image.color.g, SSEffect_Image.color.b, _TargetAlpha);
        }
    }
}
