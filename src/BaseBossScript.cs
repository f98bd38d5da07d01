using UnityEngine;

/// <summary>
/// The boss: at zero health it explodes, the player flies off and the level is won.
/// </summary>
public class BaseBossScript : MonoBehaviour
{
	public PlayerControlScript Root;
	private bool isDead;

	void Update()
	{
		if (isDead || GetComponent<HealthController>().health > 0)
			return;
		isDead = true;
		GetComponent<BossExplosion>().Explode();
		FindObjectOfType<PlayerLevelEndingAnimation>().playAnimation(this);
	}

	public void showLevelCompleteDialoge()
	{
		Root.isWon = true;
		Root.showLevelFailCompleteScreen();
	}
}
