/*
 * MonoBehaviour whose Start and Update methods are empty, so it adds no behaviour.
 */
using UnityEngine;

public class FireEventerScript : MonoBehaviour {

	void Start () {
        
        		
	}

	void Update () {		
	}
}
