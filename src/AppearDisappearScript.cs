/*
 * Appear switches this object on; the class has no way to hide it.
 */
using UnityEngine;

public class AppearDisappearScript : MonoBehaviour
{
	public void Appear()
	{
		gameObject.SetActive(true);
	}
}
