/*
 * Component whose 2D trigger-enter callback is empty, so entering colliders cause nothing.
 */
using UnityEngine;

public class AntiCrist : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
    }
}
