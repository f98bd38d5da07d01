using UnityEngine;

/// <summary>
/// An enemy's health: player bullets take their DAMAGE unless noHit is set. At zero health the
/// kill is counted on the Scorecard and the enemy stops: its guns no longer fire, and it is no
/// longer hit or homed on as an "enemy".
/// </summary>
public class HealthController : MonoBehaviour
{
	public float health = 100;
	public bool noHit;

	public void OnTriggerEnter(Collider colObject)
	{
		PlayerBullet bullet = colObject.GetComponent<PlayerBullet>();
		if (bullet == null || !bullet.isPlayerBullet)
			return;
		TakeDamage(bullet.DAMAGE);
		bullet.OnImpact(transform);
		bullet.Recycle();
	}

	public void TakeDamage(float damage)
	{
		if (noHit || health <= 0)
			return;
		health -= damage;
		if (health > 0)
			return;
		Scorecard.GetInstance().EnemiesKilled++;
		foreach (AIController ai in GetComponentsInChildren<AIController>())
			ai.enable = false;
		collider.enabled = false;
		tag = "Untagged";
	}
}
