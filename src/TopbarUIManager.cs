/*
 * Keeps the top bar's level number, gold, cash, energy bar and XP bar in step with saved player
 * data. Values are pushed in Start and again in OnAppear, change events update them while the
 * object is enabled, and the energy bar is polled every frame after the first appearance. An
 * animated XP fill that finishes at or above 100% advances the level and resets XP.
 */
using UnityEngine;

public class TopbarUIManager : UIManagerComponent
{
	#region Components
	public TextMesh Level;
	public TextMesh Coin;
	public TextMesh Cash;
	
	public GameObject LevelBar;
	public GameObject EnergyBar;
	#endregion Components
	public bool HasAppeared;

    /// <summary>
    /// The uncapped value from the last SetLevelBar call, read when the tween finishes to decide
    /// whether to level up.
    /// </summary>
    private float LevelBarPercentage;

    void Start()
    {
        SetEnergyBar(FuelManager.FuelPercentage);
        SetLevelBar(PlayerPreferenceManager.GetPercentageLevelUpBar());
        SetlevelNumber(PlayerPreferenceManager.GetCurrentLevel());
        SetCash(PlayerPreferenceManager.GetCash());
        SetCoin(PlayerPreferenceManager.GetGold());
    }

	void Update()
	{
		if(!HasAppeared) {
			return;
		}
		//Update Energy Bar
		SetEnergyBar(FuelManager.FuelPercentage);
	}
	
	public override void OnAppear()
	{
		base.OnAppear();
        SetEnergyBar(FuelManager.FuelPercentage);
        SetLevelBar(PlayerPreferenceManager.GetPercentageLevelUpBar());
        SetlevelNumber(PlayerPreferenceManager.GetCurrentLevel());
        SetCash(PlayerPreferenceManager.GetCash());
        SetCoin(PlayerPreferenceManager.GetGold());
		HasAppeared = true;
	}
	
	public override void OnDisappear()
	{
		base.OnDisappear();
	}
	
	#region Set Bars
	/// <summary>
	/// Percent is a 0–1 fraction used directly as the x scale, e.g. 0.25 gives a quarter-width bar.
	/// </summary>
	private void SetEnergyBar(float percent) {
		var scale = EnergyBar.transform.localScale;
		scale.x = percent;
		EnergyBar.transform.localScale = scale;
	}
	
	private void SetLevelBar(float percent) {
        LevelBarPercentage = percent;
        // The bar is capped at full width, but the stored value keeps e.g. 1.2, so the level-up
        // still fires when the tween completes. Cancelling first stops an older tween from
        // completing, and estimated time keeps the tween running when Time.timeScale changes.
        if(percent >= 1f) { percent = 1f; }
		LeanTween.cancel(LevelBar);
        LeanTween.scaleX(LevelBar, percent, 0.5f).setOnComplete(OnLevelUpBarCompletion).setUseEstimatedTime(true);
	}

    public void OnLevelUpBarCompletion()
    {
        if (LevelBarPercentage >= 1f)
        {
            PlayerPreferenceManager.IncrementCurrentLevel(1);
            PlayerPreferenceManager.ResetCurrentXP();
        }
    }
	#endregion Set Bars
	
	#region UpdateBars
	/// <summary>
	/// Paired with OnDisable, so a disabled bar stops receiving value changes.
	/// </summary>
	private void OnEnable() {
		PlayerPreferenceManager.OnCashValueChanged+= SetCash;
		PlayerPreferenceManager.OnCoinValueChanged+= SetCoin;
        PlayerPreferenceManager.OnLevelValueChanged += SetlevelNumber;
        PlayerPreferenceManager.OnXPChanged += SetLevelBar;
	}
	
	private void OnDisable() {
		PlayerPreferenceManager.OnCashValueChanged-= SetCash;
		PlayerPreferenceManager.OnCoinValueChanged-= SetCoin;
        PlayerPreferenceManager.OnLevelValueChanged -= SetlevelNumber;
        PlayerPreferenceManager.OnXPChanged -= SetLevelBar;
	}
	
	private void SetlevelNumber (int num) {
		Level.text = num.ToString();
	}
	
	private void SetCoin (int num) {
		Coin.text = num.ToString();
	}
	
	private void SetCash (int num) {
		Cash.text = num.ToString();
	}
	#endregion UpdateBars
}
