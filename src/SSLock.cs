using UnityEngine;

/// <summary>
/// A lock overlay that is shown by activating its own object. InitSSLock and Unlock both hide it.
/// </summary>
public class SSLock : MonoBehaviour
{
    public void InitSSLock()
    {
        SetLock(false);
    }

    public void SetLock(bool locked)
    {
        gameObject.SetActive(locked);
    }

    public void Unlock()
    {
        SetLock(false);
    }
}
