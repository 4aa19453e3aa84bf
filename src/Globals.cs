/*
 * Stores the screen's top-right corner in world space at Awake, alongside a fixed ScreenCenter
 * height.
 */
using UnityEngine;

public class Globals : MonoBehaviour
{
    public static Vector3 ScreenSize;
    public static float ScreenCenter = 320f;

    void Awake()
    {
        ScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
    }
}
