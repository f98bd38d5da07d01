using UnityEngine;

/// <summary>
/// The on-screen arrow that points out this enemy.
/// </summary>
public class SceneToUIPosition : MonoBehaviour
{
	public GameObject arrow;

	public void ActiveArrow()
	{
		arrow.SetActive(true);
	}
}
