using UnityEngine;

/// <summary>
/// Shrinks the object uniformly as the slider moves away from a snap point, using only the X of the
/// starting scale.
/// </summary>
public class SSEffectScale: MonoBehaviour
{
    public SSEffectRegion SSEffect_Region;
    public enum SSEffectRegion { Full, Half, Quarter }
    int SSEffect_RegionFactor;

    public float SSEffect_MinimumScale;
    Vector3 SSEffect_OriginalScale;

    void Awake()
    {
        SSEffect_OriginalScale = transform.localScale;
        SetRegion();
    }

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
        ClampScale();
    }

    void ClampScale()
    {
        // Ratio of distance to SS_SkinDistance / RegionFactor, kept between SS_MinimumScale and
        // the original X scale.
        var _TargetScale = Mathf.Clamp(Mathf.Abs(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SliderInfo.SS_SliderHolder.SSSlider_MinDistance) / (QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / SSEffect_RegionFactor), SSEffect_MinimumScale, SSEffect_OriginalScale.x);
        // Dividing by the clamped ratio makes the scale 1 when the ratio is at its minimum and
        // smaller as it grows; a zero minimum scale gives 0 away from a snap point.
        var _TargetScale_Fraction = _TargetScale == SSEffect_MinimumScale ? 1 : Mathf.Abs(SSEffect_MinimumScale / _TargetScale);

        transform.localScale = new Vector3(_TargetScale_Fraction, _TargetScale_Fraction, _TargetScale_Fraction);
    }
}
