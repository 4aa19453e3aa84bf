/*
 * Shifts the object's local X away from its Awake position as the slider's minimum distance grows,
 * up to SSEffect_MoveAmount, toward the side the current skin sits on. SetRegion fixes the factor
 * once, and Update recomputes the offset every frame from SSManager.
 */
using UnityEngine;
using QUADETRA;

public class SSEffectPosition : MonoBehaviour
{
    public SSEffectRegion SSEffect_Region;
    /// <summary>
    /// Larger factors (0.2, 0.4, 0.8 for Full, Half, Quarter) shrink the ratio faster, so the
    /// offset nears its maximum at smaller distances.
    /// </summary>
    public enum SSEffectRegion { Full, Half, Quarter }
    float SSEffect_RegionFactor;

    public float SSEffect_MoveAmount;
    Vector3 SSEffect_OriginalPosition;

    void Awake()
    {
        SSEffect_OriginalPosition = transform.localPosition;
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
        ClampPosition();
    }

    void ClampPosition()
    {
        // Kept between 0 and SS_MoveAmount; at zero min distance the division gives infinity and
        // clamps to SS_MoveAmount, so the offset from the starting local X is 0.
        var _TargetOffset = Mathf.Clamp(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / SSEffect_RegionFactor / Mathf.Abs(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SliderInfo.SS_SliderHolder.SSSlider_MinDistance), 0, SSEffect_MoveAmount);
        // With a skin distance of 400, Full gives 2000; a min distance of 1000 gives ratio 2, so
        // with a move amount of 10 the offset is 8.
        _TargetOffset = SSEffect_MoveAmount - _TargetOffset;

        // A skin left of the origin moves the object toward negative X; Y and Z keep their current
        // values.
        if (QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinsIndex[QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].position.x < 0)
        {
            transform.localPosition = new Vector3(SSEffect_OriginalPosition.x - _TargetOffset, transform.localPosition.y, transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(SSEffect_OriginalPosition.x + _TargetOffset, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
