// Stand-in for the game's billing service: no store is reached. A purchase request is logged and
// answered unpaid; nothing is granted.
using UnityEngine;

public static class InAppHandler
{
	public enum Currency
	{
		GOLD
	}

	public static void PurchaseCurrency(int amount, Currency currency)
	{
		Debug.Log("InAppHandler: purchase of " + amount + " " + currency + " requested: unpaid");
	}
}
