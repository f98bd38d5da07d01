/*
 * Tracks the player's health and a timed shield, and applies damage from enemy bullets, enemy
 * bodies and boss calls. Start loads health, and Update regenerates it at PlayerUpgradedRegen per
 * second and drains the shield timer, hiding its sprite at zero. The damage paths check the shield
 * before subtracting health; at zero health they play the death sound and show the fail screen
 * through Root. Coin bullets add to a counter that saveCapturedCoins stores.
 */
using UnityEngine;

public class PlayerCollisionScript : MonoBehaviour
{
    private float EnemyHitDamage = 0.2f;
    [SerializeField]
    private Cannon cannon;
    [SerializeField]
    private SecondaryCannon sc1, sc2;
    public HitAnimationHandler hitAnimationPrefab;

    private float CurrentHealth;
    private float CurrentSheild;

    public tk2dSprite sheildSprite;

    public PlayerControlScript Root;	
	
	private bool HasBeenThroughTutorial = false;
	
	private int capturedCoins;

    private int PlayerTotalHealth;
    private float PlayerUpgradedRegen;
 
    // Use this for initialization
    void Start()
    {
        Root.NoHit = true;
		HasBeenThroughTutorial = Constant.CachedHasBeenThroughGameplayTutorial;
        PlayerUpgradedRegen = 0;
        // The stored health becomes both the starting value and the cap that IsHealthFull, the
        // percentage and resetHealth use.
        CurrentHealth = PlayerTotalHealth = PlayerPreferenceManager.GetPlayerHealth();
	}

    public bool IsHealthFull()
    {
        return CurrentHealth == PlayerTotalHealth;
    }

    public float GetPlayerHealthPercentage()
    {
        // CurrentHealth is a float, so the division is not truncated; 75 of 100 gives 75.
        return (CurrentHealth / PlayerTotalHealth) * 100;
    }

    void Update()
    {
        if (CurrentHealth < PlayerTotalHealth)
        {
            CurrentHealth += PlayerUpgradedRegen * Time.deltaTime;
            if (CurrentHealth > PlayerTotalHealth)
            {
                CurrentHealth = PlayerTotalHealth;
            }
        }
        if (CurrentSheild > 0)
            CurrentSheild -= Time.deltaTime * Constant.GAME_TIMESCALE;
        else
            sheildSprite.gameObject.SetActive(false);
        // Prevents the rigidbody from sleeping between frames.
        this.gameObject.rigidbody.WakeUp();
    }

    public void ActivateShield()
    {
        sheildSprite.gameObject.SetActive(true);
        CurrentSheild = Constant.MAX_PLAYER_SHEILD;
    }

    #region Collider events

    public void OnTriggerStay(Collider colObject)
    {
        PlayerBullet bullet = colObject.gameObject.GetComponent<PlayerBullet>();
        if (bullet != null)
        {
            if (!bullet.isPlayerBullet)
            {
                // Enemy lasers hurt for as long as they overlap, taking twice DAMAGE per second
                // unless the shield is up; DAMAGE 10 removes 20 health per second.
                if (bullet.isLaser)
                {
                    if (CurrentSheild > 0)
                        Constant.getSoundManager().playSound(Constant.Sounds.PLAYERSHIELDHIT);
                    else
                    {
                        Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
                        CurrentHealth -= (bullet.DAMAGE * Time.deltaTime)*2f;
                    }

                    if (CurrentHealth <= 0)
                    {
                        playerdiesound();
                        Root.isWon = false;
                        Root.showLevelFailCompleteScreen();
                    }
                }

            }
        } 
		else if (colObject.gameObject.GetComponent<EnemyScript>() != null)
		{
            // Enemy body contact subtracts a flat 0.2 on each trigger-stay call, not a per-second
            // amount.
            CurrentHealth -= EnemyHitDamage;
            if (CurrentHealth <= 0)
            {
                playerdiesound();
                Root.isWon = false;
                Root.showLevelFailCompleteScreen();
            }
		}
    }

    public void OnTriggerEnter(Collider colObject)
    {
        // Ignores hits while this object's collider is disabled.
        if (!collider.enabled)
            return;
        PlayerBullet bullet = colObject.gameObject.GetComponent<PlayerBullet>();
        if (bullet != null)
        {
            if (!bullet.isPlayerBullet)
            {

                // Coins are counted instead of dealing damage; the count is stored only when
                // saveCapturedCoins runs, which this class calls on death.
                if (bullet.isCoin && !bullet.isLaser)
                {
                    bullet.Recycle();
                    capturedCoins += bullet.coinValue;
                    return;
                }
                // Every enemy bullet hit resets the streak and clears Root.NoHit, even when the
                // shield absorbs it.
                Constant.enemyDeathStreek = 0;
                // Lasers stay in place; other bullets are recycled on hit.
                if(!bullet.isLaser)
                {
                    bullet.Recycle();
                }
                if (CurrentSheild > 0)
                    Constant.getSoundManager().playSound(Constant.Sounds.PLAYERSHIELDHIT);
                else
                {
                    Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
                    sheildSprite.gameObject.SetActive(false);
                    CurrentHealth -= bullet.DAMAGE;
                }

                Root.NoHit = false;

                if (CurrentHealth <= 0)
                {
					playerdiesound();
					saveCapturedCoins();
                    Root.isWon = false;
                    Root.showLevelFailCompleteScreen();
                     
                }
                else if (hitAnimationPrefab != null)
                {
                    // The hit animation appears only when the player survives, and is shifted by
                    // -0.5 in z.
                    var hitAnimation = ObjectPool.Spawn<HitAnimationHandler>(hitAnimationPrefab, colObject.transform.position).gameObject;
                    hitAnimation.transform.Translate(new Vector3(0, 0, -0.5f));
                }


            }
        } else if (colObject.gameObject.GetComponent<EnemyScript>() != null && HasBeenThroughTutorial)
        {
            // Body contact on entry hurts only after the gameplay tutorial is done.
            CurrentHealth -= EnemyHitDamage;
            if (CurrentHealth <= 0)
            {
                playerdiesound();
                Root.isWon = false;
                Root.showLevelFailCompleteScreen();
            }
        }
    }
	
	public void saveCapturedCoins()
	{
		PreferenceManager.addCoins(capturedCoins);
	}
	
	/// <summary>
	/// The whole boss damage is blocked while the shield timer is positive.
	/// </summary>
	public void damagePlayer(float bossDamage)
	{
			
        if (CurrentSheild > 0)
            Constant.getSoundManager().playSound(Constant.Sounds.PLAYERSHIELDHIT);
        else
        {
            Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
            sheildSprite.gameObject.SetActive(false);
            CurrentHealth -= bossDamage;
        }

        if (CurrentHealth <= 0)
		{
			playerdiesound();
            Root.isWon = false;
            Root.showLevelFailCompleteScreen();
			
		}
	}

	public void playerdiesound()
	{
		Constant.getSoundManager().playSound(Constant.Sounds.PLAYERDIE);
	}
    #endregion

    public float getMaxHealth()
    {
        return PlayerTotalHealth;
    }
    public float getCurrentHealth()
    {
        return CurrentHealth;
    }
    public float getMaxSheild()
    {
        return Constant.MAX_PLAYER_SHEILD;
    }
    public float getCurrentSheild()
    {
        return CurrentSheild;
    }

    /// <summary>
    /// Uses up one inventory shield; useSheildItemAtStart checks the count but does not decrement
    /// it.
    /// </summary>
    public void useSheildItem()
    {
        if (Constant.SHEILD_INVETORY_COUNT > 0)
        {
            Constant.SHEILD_INVETORY_COUNT--;
            sheildSprite.gameObject.SetActive(true);
            CurrentSheild = Constant.MAX_PLAYER_SHEILD;
        }
    }
    public void useSheildItemAtStart()
    {
        if (Constant.SHEILD_INVETORY_COUNT > 0)
        {
            CurrentSheild = Constant.MAX_PLAYER_SHEILD;
            sheildSprite.gameObject.SetActive(true);
        }
    }

    public void resetHealth()
	{
        CurrentHealth = PlayerTotalHealth;
	}
	/// <summary>
	/// Adds percent of the upgraded health and caps at it; for example, 0.25 of 200 adds 50.
	/// </summary>
	public void upgradeHealth(float percent)
	{
		var upgradedHealth = PreferenceManager.getUpgradedHealth();
		CurrentHealth+=(upgradedHealth * percent);

		if(CurrentHealth > upgradedHealth)
			CurrentHealth = upgradedHealth;
	}
    public void enableSheild()
    {
        CurrentSheild = Constant.MAX_PLAYER_SHEILD;
        sheildSprite.gameObject.SetActive(true);
    }
}
