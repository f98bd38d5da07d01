using UnityEngine;

/// <summary>
/// Fires pooled bullets along its own heading: rockets home, other bullets fly straight.
/// </summary>
public class Cannon : MonoBehaviour
{
	public PlayerBullet bulletPrefab;
	public PlayerBullet bulletPrefabS;
	public float speed = 5;
	public float tolerance = 2;
	public int bulletCount = 1;
	public float bulletSpacing = 1;
	private bool isTriggerOff;

	/// <summary>
	/// Rockets home on the nearest "enemy", or an enemy's on the player; several bullets a shot
	/// stand side by side.
	/// </summary>
	public void fire()
	{
		if (isTriggerOff)
			return;
		PlayerBullet prefab = Constant.IsSeaLevel ? bulletPrefabS : bulletPrefab;
		for (int i = 0; i < bulletCount; i++)
		{
			Vector3 offset = transform.right * (i - (bulletCount - 1) / 2f) * bulletSpacing;
			PlayerBullet bullet = ObjectPool.Spawn<PlayerBullet>(prefab, transform.position + offset);
			if (bullet.isRocket)
				bullet.startFollowShot3D(bullet.isPlayerBullet ? nearestEnemy() : GameObject.FindGameObjectWithTag("Player"), speed, tolerance);
			else
				bullet.setAngleAndShoot(speed, transform);
		}
	}

	GameObject nearestEnemy()
	{
		GameObject nearest = null;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
		{
			if (nearest == null || Vector3.Distance(enemy.transform.position, transform.position) < Vector3.Distance(nearest.transform.position, transform.position))
				nearest = enemy;
		}
		return nearest;
	}

	public void triggerOff()
	{
		isTriggerOff = true;
	}

	public void upgrade(DTO.Pickup pickup)
	{
		if (pickup.mType == Constant.PICK_UP.Bullet_Count)
			bulletCount += pickup.mValue;
	}
}
