using UnityEngine;

/// <summary>
/// The player's bomb: once TriggerFire arms it, it goes off after FUSE_TIME seconds. Every enemy
/// that a player bullet could hit then takes DAMAGE, and the bomb is destroyed.
/// </summary>
public class BombScript : MonoBehaviour
{
	public const float DAMAGE = 50;
	public const float FUSE_TIME = 1;
	public bool TriggerFire;
	public LayerMask layerMask;
	private float fuse;

	void Update()
	{
		if (!TriggerFire || (fuse += Time.deltaTime) < FUSE_TIME)
			return;
		foreach (HealthController enemy in FindObjectsOfType(typeof(HealthController)))
			if (enemy.collider.enabled)
				enemy.TakeDamage(DAMAGE);
		Destroy(transform.root.gameObject);
	}
}
