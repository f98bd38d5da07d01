using UnityEngine;

/// <summary>
/// Hangar screens: the top bar stays, and one screen at a time shows below it.
/// </summary>
public class UIManager : MonoBehaviour
{
	public UIManagerComponent Topbar;
	public UIManagerComponent MainMenu;
	public GameObject PromoButton;
	private UIManagerComponent currentScreen;

	void Start()
	{
		Topbar.BeforeAppear();
		Topbar.OnAppear();
		ShowScreen(MainMenu);
		SetPromoButton();
	}

	/// <summary>
	/// Hides the screen shown last, then shows this one.
	/// </summary>
	public void ShowScreen(UIManagerComponent screen)
	{
		if (currentScreen != null)
		{
			currentScreen.OnDisappear();
			currentScreen.gameObject.SetActive(false);
		}
		currentScreen = screen;
		screen.BeforeAppear();
		screen.gameObject.SetActive(true);
		screen.OnAppear();
	}

	public void GotoMainMenu()
	{
		ShowScreen(MainMenu);
	}

	/// <summary>
	/// The promo button shows while the promo runs and the KAWASAKI is not owned.
	/// </summary>
	public void SetPromoButton()
	{
		bool promoRunning = (PreferenceManager.getPromoTimer() - System.DateTime.Now).TotalSeconds > 0;
		PromoButton.SetActive(promoRunning && !PlayerPreferenceManager.IsHeliBought(StoreUIManager.StoreHeliType.KAWASAKI));
	}
}
