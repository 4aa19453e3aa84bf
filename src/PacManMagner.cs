using UnityEngine;

/// <summary>
/// Empty behaviour; adding it to an object has no effect.
/// </summary>
public class PacManMagner : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
