using UnityEngine;

/// <summary>
/// Holds no state or behavior.
/// </summary>
public class EnterButtons : MonoBehaviour
{
	public EnterButtons ()
	{
	}

	private void DisappearButton ()
	{
	}

	private void AppearButton ()
	{
	}
}
