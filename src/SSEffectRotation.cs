/*
 * Tilts the object about Z by up to SSEffect_RotationAmount degrees as the slider's minimum
 * distance grows, using the same ratio, region factors and side test as SSEffectPosition.
 */
using UnityEngine;
using QUADETRA;

public class SSEffectRotation : MonoBehaviour
{
    public SSEffectRegion SSEffect_Region;
    public enum SSEffectRegion { Full, Half, Quarter }
    float SSEffect_RegionFactor;

    public float SSEffect_RotationAmount;
    Quaternion SSEffect_OriginalRotation;

    void Awake()
    {
        SSEffect_OriginalRotation = transform.localRotation;
        SetRegion();
    }

    void SetRegion()
    {
        switch (SSEffect_Region)
        {
            case SSEffectRegion.Full:
                SSEffect_RegionFactor = 0.2f;
                break;
            case SSEffectRegion.Half:
                SSEffect_RegionFactor = 0.4f;
                break;
            case SSEffectRegion.Quarter:
                SSEffect_RegionFactor = 0.8f;
                break;
        }
    }

    void Update()
    {
        ClampRotation();
    }

    void ClampRotation()
    {
        // At zero min distance the ratio is infinite and clamps to the full amount, giving angle
        // 0; a ratio of 2 with an amount of 15 gives 13 degrees.
        var _TargetAngle = Mathf.Clamp(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / SSEffect_RegionFactor / Mathf.Abs(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SliderInfo.SS_SliderHolder.SSSlider_MinDistance), 0, SSEffect_RotationAmount);
        _TargetAngle = SSEffect_RotationAmount - _TargetAngle;

        // Each frame the whole local rotation is replaced by a pure Z rotation, negated when the
        // current skin lies left of the origin, so any X or Y tilt set in the editor is lost.
        if (QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinsIndex[QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].position.x < 0)
        {
            transform.localRotation = Quaternion.Euler(0, 0, -_TargetAngle);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0, 0, _TargetAngle);
        }
    }
}
