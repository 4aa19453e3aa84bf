/*
 * Returns the orb sprite that matches the active skin's name from SSManager. Awake publishes the
 * component through the static instance.
 */
using UnityEngine;

/// <summary>
/// The orb sprites of the skins; entry 1 is the plain orb.
/// </summary>
public class SpriteManager : MonoBehaviour
{
    public static SpriteManager instance;
    public Sprite[] OrbSprites;

    void Awake()
    {
        instance = this;
    }

    public Sprite GetCurrentOrb()
    {
        // Matching is exact and case-sensitive. Indexes reach 5, so an array of fewer than six
        // sprites throws for those names.
        switch (SSManager.Instance.GetActiveSkinName())
        {
            case "Morgan Plankton": return OrbSprites[0];
            case "Stephan Plankton": return OrbSprites[2];
            case "Planktons vs Zombies": return OrbSprites[3];
            case "Phill Gates": return OrbSprites[4];
            case "Grumpy Plankton":
            case "Fuzzy P.": return OrbSprites[5];
            default: return OrbSprites[1];
        }
    }
}
