using UnityEngine;

/// <summary>
/// Puts a jelly that stays outside the play area (on two checks in a row) back inside its edge.
/// GameManager.DestroyMushroom cancels the check before the jelly goes back to the pool.
/// </summary>
public class Respawn : MonoBehaviour
{
    public float CheckInterval = 1f;
    private bool bWasOutOfBounds;

    void OnEnable()
    {
        bWasOutOfBounds = false;
        InvokeRepeating("CheckOutOfBounds", CheckInterval, CheckInterval);
    }

    void CheckOutOfBounds()
    {
        // A jelly waiting for its launch or electrified has its collider off and is left alone.
        Collider2D JellyCollider = GetComponent<Collider2D>();
        Vector3 position = transform.position;
        bool bIsOutOfBounds = JellyCollider.enabled && (Mathf.Abs(position.x) > Globals.ScreenSize.x || position.y < Globals.ScreenCenter || position.y > Globals.ScreenSize.y);

        if (bIsOutOfBounds && bWasOutOfBounds)
        {
            Vector3 extents = JellyCollider.bounds.extents;
            transform.position = new Vector3(Mathf.Clamp(position.x, extents.x - Globals.ScreenSize.x, Globals.ScreenSize.x - extents.x),
                                             Mathf.Clamp(position.y, Globals.ScreenCenter + extents.y, Globals.ScreenSize.y - extents.y));
            bIsOutOfBounds = false;
        }
        bWasOutOfBounds = bIsOutOfBounds;
    }
}
