/*
 * Shows and hides the backboard by switching its own GameObject on or off.
 */
using UnityEngine;

public class Backboard : MonoBehaviour
{
	public void Appear()
	{
		gameObject.SetActive(true);
	}

	public void Disappear()
	{
		gameObject.SetActive(false);
	}
}
