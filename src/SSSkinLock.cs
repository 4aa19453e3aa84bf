/*
 * Shows its own GameObject while locked and hides it otherwise.
 */
using UnityEngine;

public class SSSkinLock : MonoBehaviour
{
    public void SetSkinLock(bool locked)
    {
        gameObject.SetActive(locked);
    }
}
