/*
 * Describes a pickup in one of two forms: a PICK_UP type with an integer value, or a secondary
 * weapon type with an upgrade flag. Each constructor sets only its own pair and leaves the other
 * members at their defaults.
 */
using UnityEngine;

namespace DTO
{
		public class Pickup
		{
				public Pickup(Constant.PICK_UP mType, int mValue)
				{

						this.mType = mType;
						this.mValue = mValue;
				
				}

				public Pickup(Constant.Player_Secondary_Weapon_Type mType, bool pIsSecondaryWeaponUpgrade)
				{
					mSecondaryWeaponType = mType;
					isSecondaryWeaponUpgrade = pIsSecondaryWeaponUpgrade;
				}

				public bool isSecondaryWeaponUpgrade=false;
				public Constant.PICK_UP mType {
						get;
						set;
				}

				public Constant.Player_Secondary_Weapon_Type mSecondaryWeaponType {
						get;
						set;
				}
				
				public int mValue {
						get;
						set;
				}
		}

}
