using UnityEngine;

/// <summary>
/// While enabled, faces the player.
/// </summary>
public class LookAtScript : MonoBehaviour
{
	public bool enable;

	void Update()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (enable && player != null)
			transform.LookAt(player.transform);
	}
}
