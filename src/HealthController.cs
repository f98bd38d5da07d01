using UnityEngine;

/// <summary>
/// An enemy's health: player bullets take their DAMAGE unless noHit is set; a kill is counted on
/// the Scorecard.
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
		if (!noHit && health > 0)
		{
			health -= bullet.DAMAGE;
			if (health <= 0)
				Scorecard.GetInstance().EnemiesKilled++;
		}
		bullet.OnImpact(transform);
		bullet.Recycle();
	}
}
