using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colours whichever of a SpriteRenderer, a ParticleSystem or an Image its object has.
/// </summary>
public class ChangeColorTo : MonoBehaviour
{
    public void ChangeColor(Color32 color)
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        ParticleSystem particles = GetComponent<ParticleSystem>();
        Image image = GetComponent<Image>();

        if (spriteRenderer != null)
        {
            spriteRenderer.color = color;
        }
        if (particles != null)
        {
            particles.startColor = color;
        }
        if (image != null)
        {
            image.color = color;
        }
    }
}
