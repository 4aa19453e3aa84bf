/*
 * Receives Unity's 2D trigger-entry callback; the handler body is empty.
 */
using UnityEngine;

public class CollectableCollision : MonoBehaviour {

	void OnTriggerEnter2D ( Collider2D other ){



	}
}
