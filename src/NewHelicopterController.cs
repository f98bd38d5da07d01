using UnityEngine;

/// <summary>
/// On the player (tag Player): the airstrike drops the player's bomb.
/// </summary>
public class NewHelicopterController : MonoBehaviour
{
	public void fireAircraft()
	{
		GetComponent<PlayerEntity>().fireBomb();
	}
}
