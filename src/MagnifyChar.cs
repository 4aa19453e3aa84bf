/*
 * Scales the object up as it nears x = 0: within 200 units, the scale is 1 plus the closeness
 * fraction, capped at 1.6.
 */
using UnityEngine;

public class MagnifyChar : MonoBehaviour {

	void Update ()
    {
        if(Mathf.Abs(transform.position.x) < 200)
        {
            // For example, x = 150 gives offset 0.25 and scale 1.25; any |x| below 80 reaches the
            // 1.6 cap.
            float offset = (200 - Mathf.Abs(transform.position.x)) / 200;
            transform.localScale = new Vector3(Mathf.Clamp(1 + offset, 1, 1.6f), Mathf.Clamp(1 + offset, 1, 1.6f));
        }
        else
        {
            transform.localScale = new Vector3(1, 1);
        }
	}
}
