/*
 * Runs the helicopter store screen. Picking a type refreshes the preview model, the highlight
 * tiles, the spec panel and the buy, rush and select buttons. These are filled from a fixed
 * attribute table plus the saved level, gold, purchase and timer state. SelectedHeli is the shared
 * state that every method reads, so SelectHeli sets it before any display method runs. Buying
 * spends gold (half price for the promo type, enum value 1, while a promo timer runs), records the
 * purchase, starts that type's buy timer and refreshes the screen; rushing spends gold to clear
 * that timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreUIManager : UIManagerComponent 
{	
	#region HeliAttributes
	/// <summary>
	/// The numeric values double as the int keys passed to TimerPreference. NONE has no attribute
	/// entry, so a table lookup while NONE is selected throws KeyNotFoundException.
	/// </summary>
	public enum StoreHeliType
	{
		LITTLEBIRD = 0,
		KAWASAKI = 1,
		HIND = 2,
		APACHE = 3,
		NONE = 4
	}
	
	/// <summary>
	/// Fixed specs for one store type: PRICE is in gold, and LEVEL is the minimum player level
	/// before the buy button is offered.
	/// </summary>
	private class HeliAttributes {
		public HeliAttributes () {
		}
		public int HEALTH { get; set; }
		public string STRAFING { get; set; }
		public int CANNON { get; set; }
		public int ROCKET_PODS { get; set; }
		public int EXTRA_SLOTS { get; set; }
		public int PRICE { get; set; }
		public int LEVEL { get; set; }
	}
	#endregion HeliAttributes
	
	#region UIManagers
	public UIManager _UIManager;
	public WorkshopUIManager _WorkshopUIManager;
	#endregion UIManagers
	
	#region StoreProperties
	public TextMesh HealthValue;
	public TextMesh Strafing;
	public TextMesh Cannon;
	public TextMesh RocketPods;
	public TextMesh ExtraSlots;
	public TextMesh Price;
	public GameObject BuyButton;
	public GameObject BuyRushButton;
	public GameObject Apache0;
	public GameObject Hind0;
	public GameObject Kawasake0;
	public GameObject Littlebird0;
	public GameObject Apache1;
	public GameObject Hind1;
	public GameObject Kawasake1;
	public GameObject littlebird1;
	public GameObject SpecPanel;
	public GameObject SelectButton;
	public GameObject PriceDiscountSticker;
	public GameObject PriceDiscountSticker1;
	//Text based on user state
	public TextMesh ProblemStatement;
	//UI State
	public StoreHeliType SelectedHeli = StoreHeliType.NONE;
	//StoreAttributeDictionary
	private IDictionary<StoreHeliType, HeliAttributes> HeliAttributeDictionary = new Dictionary<StoreHeliType, HeliAttributes>
	{
        { StoreHeliType.APACHE, new HeliAttributes
			{
				HEALTH = 7000,
				STRAFING = "Fast",
				CANNON = 1,
				ROCKET_PODS = 2,
				EXTRA_SLOTS = 4,
				PRICE = 750,
				LEVEL = 10
			}
		},
		{StoreHeliType.HIND, new HeliAttributes
			{
				HEALTH = 5000,
				STRAFING = "Medium",
				CANNON = 1,
				ROCKET_PODS = 4,
				EXTRA_SLOTS = 2,
				PRICE = 500,
				LEVEL = 6
			}
		},
		{StoreHeliType.KAWASAKI, new HeliAttributes
			{
				HEALTH = 2000,
				STRAFING = "Fast",
				CANNON = 1,
				ROCKET_PODS = 2,
				EXTRA_SLOTS = 2,
				PRICE = 100,
				LEVEL = 2
			}
		},
		{StoreHeliType.LITTLEBIRD, new HeliAttributes
			{
				HEALTH = 1000,
				STRAFING = "Slow",
				CANNON = 1,
				ROCKET_PODS = 2,
				EXTRA_SLOTS = 0,
				PRICE = 0,
				LEVEL = 0
			}
		}
	};
	/// <summary>
	/// The {0} is filled with the required level, e.g. a LEVEL of 6 gives "MUST BE AT LEVEL 6 OR
	/// ABOVE".
	/// </summary>
	public const string LEVEL_PROBLEM = "MUST BE AT LEVEL {0} OR ABOVE";
	public const string Gold_PROBLEM = "NOT ENOUGH GOLD";
	
	public GameObject Apache;
	public GameObject Hind;
	public GameObject LittleBird;
	public GameObject Kawasaki;
	#endregion StoreProperties
	
	/// <summary>
	/// Reloads the saved selection each time the screen appears, so a type that was only browsed,
	/// and never confirmed with Select, is not shown again.
	/// </summary>
	public override void OnAppear() {
		base.OnAppear();
		SelectedHeli = PlayerPreferenceManager.GetSelectedHelicopter();
		SelectHeli (SelectedHeli);
	}
	
	public override void OnDisappear() {
		base.OnDisappear();
	}
	
	/// <summary>
	/// Central refresh: each path below leaves at most one of buy, rush or select visible, with
	/// none visible when the level requirement fails.
	/// </summary>
	public void SelectHeli(StoreHeliType type) {
		SelectedHeli = type;
		TimerPreference.HeliBuy = TimerPreference.GetHeliBuyTimer((int)SelectedHeli);
		_WorkshopUIManager.HeliView(type);
		SpecPanel.GetComponent<AppearDisappearScript>().Appear();
		ShowHeli();
		HighLight();
		UpdateAttributes();
		int level = PlayerPreferenceManager.Getlevel();
		int money = PlayerPreferenceManager.GetGold();
		HeliAttributes heliAttr = HeliAttributeDictionary[SelectedHeli];
		
		if(PlayerPreferenceManager.IsHeliBought(SelectedHeli)) {
			BuyButton.SetActive(false);
			ProblemStatement.gameObject.SetActive(false);
			// The type is owned but still inside its buy timer, so the rush button and a countdown
			// replace select.
			if(TimerPreference.CanUseHeli((int)SelectedHeli)) {
				SelectButton.SetActive(true);
				BuyRushButton.SetActive(false);
			} else {
				BuyRushButton.SetActive(true);
				SelectButton.SetActive(false);
				ProblemStatement.gameObject.SetActive(true);
				ProblemStatement.text = "Wait for update";
				// The countdown starts at the stored UTC end time minus now, in seconds; e.g. an
				// end time 90 s ahead starts the ticker at 90.
				ProblemStatement.GetComponent<TimerTicker>().
					SetTicker((float)(TimerPreference.GetHeliBuyTimer((int)SelectedHeli) - System.DateTime.UtcNow).TotalSeconds);
			}
		} else {
			// A level that is too low hides every action button and shows the required level. The
			// ticker is zeroed because this same text object also hosts the wait countdown.
			if(heliAttr.LEVEL > PlayerPreferenceManager.Getlevel()) {
				ProblemStatement.GetComponent<TimerTicker>().SetTicker(0);
				BuyRushButton.SetActive(false);
				ProblemStatement.text = string.Format(LEVEL_PROBLEM, heliAttr.LEVEL);
				BuyButton.SetActive(false);
				ProblemStatement.gameObject.SetActive(true);
				SelectButton.SetActive(false);
			} else if(heliAttr.PRICE > money) {
				BuyButton.SetActive(true);
				BuyRushButton.SetActive(false);
				ProblemStatement.gameObject.SetActive(false);
				SelectButton.SetActive(false);
			} else {
				BuyButton.SetActive(true);
				BuyRushButton.SetActive(false);
				ProblemStatement.gameObject.SetActive(false);
				SelectButton.SetActive(false);
			}
		}
		
		GAEventLogger.AppendAndLogEvent
					(ref GAEventLogger.MainGameFlow,  type.ToString());
	}
	
	/// <summary>
	/// Saves the browsed type as the active one, has the preference manager choose a matching
	/// cannon, and returns to the main menu.
	/// </summary>
	public void Select () {
		Debug.Log ("Select yo");
		PlayerPreferenceManager.SetSelectedHelicopter(SelectedHeli);
		PlayerPreferenceManager.SelectAppropriateCannon();
		_UIManager.GotoMainMenu();
	}
	
	public void ShowHeli () {
		Apache.SetActive (false);
		Hind.SetActive (false);
		LittleBird.SetActive (false);
		Kawasaki.SetActive (false);
		
		switch (SelectedHeli) {
			case StoreHeliType.APACHE : {
				Apache.SetActive (true);
				break;
			}
			
			case StoreHeliType.HIND: {
				Hind.SetActive (true);
				break;
			}
			
			case StoreHeliType.KAWASAKI: {
				Kawasaki.SetActive (true);
				break;
			}
			
			case StoreHeliType.LITTLEBIRD: {
				LittleBird.SetActive (true);
				break;
			}
		}
	}
	
	public bool IsAlreadyPurchased() {
		return false;
	}
	
	/// <summary>
	/// Fills the spec texts from the table. The price shows half price for the promo type while its
	/// promo runs and it is unowned, "N/A" for a zero price, and the full price otherwise.
	/// </summary>
	public void UpdateAttributes () {
		HeliAttributes heliAttr = HeliAttributeDictionary[SelectedHeli];
		
		HealthValue.text = heliAttr.HEALTH.ToString();
		Cannon.text = heliAttr.CANNON.ToString();
		ExtraSlots.text = heliAttr.EXTRA_SLOTS.ToString();
		// Seconds left on the promo, measured against local time; e.g. an end two minutes ahead
		// gives 120, and zero or less means no promo.
		int currentPromoTime = (int)(PreferenceManager.getPromoTimer()-System.DateTime.Now).TotalSeconds;
        // This second sticker follows the promo type whichever type is selected, so it stays
        // visible while other types are browsed.
        PriceDiscountSticker1.SetActive(!PlayerPreferenceManager.IsHeliBought(StoreHeliType.KAWASAKI) && currentPromoTime > 0);
        if (SelectedHeli == StoreHeliType.KAWASAKI && currentPromoTime > 0 && !PlayerPreferenceManager.IsHeliBought(SelectedHeli))
        {
            Price.text = (heliAttr.PRICE/2).ToString();
            PriceDiscountSticker.SetActive(true);
        }
		else
        {
            PriceDiscountSticker.SetActive(false);
            if (heliAttr.PRICE > 0)
            {
                Price.text = heliAttr.PRICE.ToString();
            }
            else
            {
                Price.text = "N/A";
            }
        }

		RocketPods.text = heliAttr.ROCKET_PODS.ToString();
		Strafing.text = heliAttr.STRAFING;
	}
	
	/// <summary>
	/// Charges gold for the selected type. When gold is short, it opens the gold purchase for
	/// exactly the shortfall and returns without buying.
	/// </summary>
	public void Buy () {
		HeliAttributes heliAttr = HeliAttributeDictionary[SelectedHeli];
        int currentPromoTime = (int)(PreferenceManager.getPromoTimer() - System.DateTime.Now).TotalSeconds;
		// Full-price shortfall check. It is skipped for the promo type during a promo, which the
		// half-price check below handles.
		if(heliAttr.PRICE > PlayerPreferenceManager.GetGold() &&
			(currentPromoTime <= 0 || SelectedHeli != StoreHeliType.KAWASAKI)) {
			GAEventLogger.AppendAndLogEvent
					(ref GAEventLogger.MainGameFlow, "Fail");
			GAEventLogger.AppendAndLogEvent
					(ref GAEventLogger.MainGameFlow, "IAPStore");
			// Requests only the missing amount, e.g. a price of 500 with 320 gold asks for 180.
			InAppHandler.PurchaseCurrency(heliAttr.PRICE - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
			return;
		}
        // E.g. a price of 100 during a promo with 40 gold: 50 > 40, so 10 gold is requested; with
        // 60 gold the purchase goes ahead at 50.
        if (SelectedHeli == StoreHeliType.KAWASAKI && currentPromoTime > 0 && heliAttr.PRICE / 2 > PlayerPreferenceManager.GetGold())
        {
            GAEventLogger.AppendAndLogEvent
                    (ref GAEventLogger.MainGameFlow, "Fail");
            GAEventLogger.AppendAndLogEvent
                    (ref GAEventLogger.MainGameFlow, "IAPStore");
            InAppHandler.PurchaseCurrency(heliAttr.PRICE /2  - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
            return;
        }
        if (SelectedHeli == StoreHeliType.KAWASAKI)
        {
            PriceDiscountSticker.SetActive(false);
            PriceDiscountSticker1.SetActive(false);
            if (currentPromoTime > 0)
            {
                // -1 * 100 / 2 evaluates to -50, so the deduction matches the half price shown.
                PlayerPreferenceManager.AddGold(-1 * heliAttr.PRICE / 2);
            }
            else
            {
                PlayerPreferenceManager.AddGold(-1 * heliAttr.PRICE);
            }
        }
        else
        {
            PlayerPreferenceManager.AddGold(-1 * heliAttr.PRICE);
        }

		
		// Ownership is recorded before the buy timer starts, so the SelectHeli call below takes
		// the bought branch and shows the countdown or the select button.
		PlayerPreferenceManager.SetHeliBought(SelectedHeli);
		if (SelectedHeli == StoreHeliType.KAWASAKI)
			FindObjectOfType<UIManager>().SetPromoButton();
		TimerPreference.SetHeliBuyTimer((int)SelectedHeli);
		
		GAEventLogger.AppendAndLogEvent
					(ref GAEventLogger.MainGameFlow,  "Success");
		
		// The same four-way check as AllHelisBought. The unlock is requested again on every
		// purchase made once all four are owned.
		if(PlayerPreferenceManager.IsHeliBought(StoreHeliType.LITTLEBIRD) &&
		PlayerPreferenceManager.IsHeliBought(StoreHeliType.HIND) &&
		PlayerPreferenceManager.IsHeliBought(StoreHeliType.KAWASAKI) &&
		PlayerPreferenceManager.IsHeliBought(StoreHeliType.APACHE)) {
			PlayServicesManager.UnlockAchievement(
							"ACHIEVEMENT_ID_BUY_ALL_HELICOPTERS");
		}
		
		SelectHeli(SelectedHeli);
        if (PreferenceManager.AllBoughtAndUpgraded())
        {
            PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_COMPLETE_ALL_UPGRADES");
        }
	}
	
	/// <summary>
	/// Resets every tile to its 0 object and hides its 1 object, then swaps only the selected type
	/// to its 1 object.
	/// </summary>
	public void HighLight () {
		Apache0.SetActive(true);
		Apache1.SetActive(false);
		Hind0.SetActive(true);
		Hind1.SetActive(false);
		Kawasake0.SetActive(true);
		Kawasake1.SetActive(false);
		Littlebird0.SetActive(true);
		littlebird1.SetActive(false);
		
		switch (SelectedHeli) {
			case StoreHeliType.APACHE : {
				Apache0.SetActive(false);
				Apache1.SetActive(true);
				break;
			}
			
			case StoreHeliType.KAWASAKI: {
				Kawasake0.SetActive(false);
				Kawasake1.SetActive(true);
				break;
			}
			
			case StoreHeliType.HIND: {
				Hind0.SetActive(false);
				Hind1.SetActive(true);
				break;
			}
			
			case StoreHeliType.LITTLEBIRD: {
				Littlebird0.SetActive(false);
				littlebird1.SetActive(true);
				break;
			}
		}
	}
	/// <summary>
	/// True only when all four types are owned; it is static, so it needs no store instance.
	/// </summary>
	public static bool AllHelisBought() {
		if(PlayerPreferenceManager.IsHeliBought(StoreHeliType.LITTLEBIRD) &&
			PlayerPreferenceManager.IsHeliBought(StoreHeliType.KAWASAKI) &&
			PlayerPreferenceManager.IsHeliBought(StoreHeliType.HIND) &&
			PlayerPreferenceManager.IsHeliBought(StoreHeliType.APACHE)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Spends gold to end the selected type's buy timer, at a cost of the remaining minutes divided
	/// by Constants.PerGoldTime, rounded up. With too little gold nothing is spent, but the screen
	/// still refreshes.
	/// </summary>
	private void OnHeliRush() {
		// E.g. 31 minutes left with a PerGoldTime of 10 gives ceil(3.1) = 4 gold.
		int Rushable = (int)Mathf.Ceil((float)(TimerPreference.GetHeliBuyTimer((int)SelectedHeli)
			- System.DateTime.UtcNow).TotalSeconds/60/Constants.PerGoldTime);
		if(Rushable <= PlayerPreferenceManager.GetGold()) {
			TimerPreference.ClearHeliBuyTimer((int)SelectedHeli);
			PlayerPreferenceManager.AddGold(-1*Rushable);
		}
		SelectHeli(SelectedHeli);
	}
}
