using UnityEngine;

public class AndroidBackButton : MonoBehaviour {
	/// <summary>
	/// On Android the back button comes through as KeyCode.Escape.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();   //To close the application on Back Button
		}
	}
}
