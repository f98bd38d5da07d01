using UnityEngine;

/// <summary>
/// While enabled, turns its cannon on the player and fires every fireInterval seconds.
/// </summary>
public class AIController : MonoBehaviour
{
	public Cannon cannon;
	public float fireInterval = 2;
	public bool enable;
	private float timer;

	void Update()
	{
		if (!enable)
			return;
		timer += Time.deltaTime;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (timer < fireInterval || player == null)
			return;
		timer = 0;
		cannon.transform.LookAt(player.transform);
		cannon.fire();
	}
}
