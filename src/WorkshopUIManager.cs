using UnityEngine;

/// <summary>
/// Hangar workshop: the weapon grades and slots, and the display helicopter that shows them.
/// </summary>
public class WorkshopUIManager : UIManagerComponent
{
	/// <summary>
	/// Values index PlayerEntity.misslePrefabs.
	/// </summary>
	public enum RocketType
	{
		STARTER,
		INTERMEDIATE,
		ADVANCED,
		EXPERT,
		MISSILE,
		NONE
	}

	/// <summary>
	/// Values index PlayerEntity.bombPrefabs and bombModelPrefabs.
	/// </summary>
	public enum BombType
	{
		STARTER,
		INTERMEDIATE,
		ADVANCED,
		EXPERT,
		NONE
	}

	public enum CannonType
	{
		STARTER,
		INTERMEDIATE,
		ADVANCED,
		EXPERT,
		NONE
	}

	public enum SlotType
	{
		SLOT1 = 0,
		SLOT2 = 1,
		SLOT3 = 2,
		SLOT4 = 3
	}

	public enum ExtraSlot
	{
		NONE,
		BOMB,
		ROCKET
	}

	public RocketType _SelectedMissle = RocketType.NONE;
	public CannonType _SelectedCannon = CannonType.NONE;
	public PlayerEntity DisplayHeli;

	public void HeliView(StoreUIManager.StoreHeliType type)
	{
		DisplayHeli.HeliView(type);
	}
}
