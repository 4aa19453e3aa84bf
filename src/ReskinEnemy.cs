using UnityEngine;

/// <summary>
/// Enabled for the "Rodrigo" skin only: replaces the jelly's child sprites with the same-named
/// sprites of the bull sheet.
/// </summary>
public class ReskinEnemy : MonoBehaviour
{
    void LateUpdate()
    {
        foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>())
        {
            string spriteName = r.sprite.name;
            Sprite newSprite = System.Array.Find(GameManager.instance.sBullSprites, item => item.name == spriteName);
            if (newSprite)
            {
                r.sprite = newSprite;
            }
        }
    }
}
