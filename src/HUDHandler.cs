using UnityEngine;

/// <summary>
/// The pickups' part of the HUD: health bar, bombs and shields in stock.
/// </summary>
public class HUDHandler : MonoBehaviour
{
	public PlayerEntity player;
	public tk2dUIProgressBar HealthBar;

	public void PickUpHealth()
	{
		PlayerCollisionScript health = player.GetComponent<PlayerCollisionScript>();
		HealthBar.Value = health.getCurrentHealth() / health.getMaxHealth();
	}

	public void PickUpBomb()
	{
		player.RefillBombs();
	}

	public void PickUpShield()
	{
		Constant.SHEILD_INVETORY_COUNT++;
	}
}
