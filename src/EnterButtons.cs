/*
 * Defines a MonoBehaviour with two private button methods whose bodies are empty.
 */
using UnityEngine;

public class EnterButtons : MonoBehaviour
{
	private void DisappearButton ()
	{
	}

	private void AppearButton ()
	{
	}
}
