using UnityEngine;
using QUADETRA.QUADETRAUtils;

public class ReSkinAnimation : MonoBehaviour {

    Sprite[] subSprites;

	public void LoadSpriteSheet ()
    {
        // Loads the sprite sheet named by the active skin's title. The path must match the folder
        // name exactly.
        subSprites = Resources.LoadAll<Sprite>("SpriteSheets/Planktons/" + SingletonGO<SSManager>.Instance.skinsArr[SingletonGO<SSManager>.Instance.GetActiveSkinIndex()].skinInfo.title.text);
	}

    // Update is called once per frame
    void LateUpdate ()
    {
        // Runs after animation each frame, replacing every child sprite with the sheet sprite of
        // the same name. Sprites with no match, and renderers with no sprite, are kept.
        if (subSprites != null)
        {
            SpriteRenderer[] allRenderers = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer r in allRenderers)
            {
                if (r.sprite == null)
                    continue;
                string spriteName = r.sprite.name;
                Sprite newSprite = System.Array.Find(subSprites, item => item.name == spriteName);
                if (newSprite)
                {
                    r.sprite = newSprite;
                }
            }
        }
    }
}
