/*
 * Sets up app-wide state once. It enables encrypted extended player prefs, caps the frame rate at
 * 60 and creates each listed prefab that has no same-named scene object.
 */
using UnityEngine;

public class InitScript : MonoBehaviour {

	public GameObject[] initObjects;

	// Use this for initialization
	void Awake () {

		QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.EnableEncryption ();

		Application.targetFrameRate = 60;

		for (int i = 0; i < initObjects.Length; i++) {
		
			GameObject go = GameObject.Find( initObjects[i].name );

			if(go == null)
			{
				GameObject pref = (GameObject) Instantiate( initObjects[i] ) ;
				// The clone keeps the prefab's name, so later Find calls in other scenes detect it
				// and skip a duplicate.
				pref.name = initObjects[i].name;

				DontDestroyOnLoad( pref );

			}

		}

	}
	
}
