/*
 * Enlarges a skin as it nears the centre along the slider's axis, using world X for horizontal and
 * world Y for vertical sliders. Within half the skin distance of the origin the scale is that
 * half-distance divided by the offset, kept between the starting X scale and
 * SSSkinScale_MaximumScale. Outside that zone the starting scale is restored once.
 */
using UnityEngine;
using QUADETRA;

public class SSSkinScale : MonoBehaviour
{
    public float SSSkinScale_MaximumScale;

    RectTransform SSSkinScale_RectTransform;
    Vector3 SSSkinScale_OriginalScale;

    /// <summary>
    /// True while the skin is inside the scaling zone, so the restore to the original scale happens
    /// only on the frame it leaves rather than every frame.
    /// </summary>
    bool SSSkinScale_DoScale;

    void Awake()
    {
        SSSkinScale_OriginalScale = transform.localScale;
        SSSkinScale_RectTransform = GetComponent<RectTransform>();

        SSSkinScale_DoScale = false;
    }

    void Update()
    {
        ClampSkinScale();
    }

    void ClampSkinScale()
    {
        if (QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SliderInfo.SS_SliderHolder.SSSlider_PlaneType == SSSlider.SSSlider_PlaneTypes.Horizontal)
        {
            // With a skin distance of 400 the zone is 200: at X = 100 the ratio is 2, which clamps
            // to 1.5 for a starting scale of 1 and a maximum of 1.5; at X = 0 the division is
            // infinite and also clamps to the maximum.
            var _TargetScale = Mathf.Clamp(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / 2 / Mathf.Abs(SSSkinScale_RectTransform.position.x), SSSkinScale_OriginalScale.x, SSSkinScale_MaximumScale);
            if (Mathf.Abs(SSSkinScale_RectTransform.position.x) < QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / 2)
            {
                if (!SSSkinScale_DoScale)
                {
                    SSSkinScale_DoScale = true;
                }

                if (SSSkinScale_DoScale)
                {
                    transform.localScale = new Vector3(_TargetScale, _TargetScale, _TargetScale);
                }
            }
            else
            {
                if (SSSkinScale_DoScale)
                {
                    SSSkinScale_DoScale = false;
                    transform.localScale = SSSkinScale_OriginalScale;
                }
            }
        }
        else if (QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SliderInfo.SS_SliderHolder.SSSlider_PlaneType == SSSlider.SSSlider_PlaneTypes.Vertical)
        {
            // Same rule on Y; the lower bound still uses the starting X scale, and all three axes
            // get the same value.
            var _TargetScale = Mathf.Clamp(QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / 2 / Mathf.Abs(SSSkinScale_RectTransform.position.y), SSSkinScale_OriginalScale.x, SSSkinScale_MaximumScale);
            if (Mathf.Abs(SSSkinScale_RectTransform.position.y) < QUADETRA.QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_SkinDistance / 2)
            {
                if (!SSSkinScale_DoScale)
                {
                    SSSkinScale_DoScale = true;
                }

                if (SSSkinScale_DoScale)
                {
                    transform.localScale = new Vector3(_TargetScale, _TargetScale, _TargetScale);
                }
            }
            else
            {
                if (SSSkinScale_DoScale)
                {
                    SSSkinScale_DoScale = false;
                    transform.localScale = SSSkinScale_OriginalScale;
                }
            }
        }
    }
}
