/*
 * Holds a unit's id, name, theater, speed, health and the int dafaultBullet, copied unchecked from
 * the constructor into writable auto-properties. This differs from EnemyDefinition's string
 * defaultBullet.
 */
using UnityEngine;

namespace DTO
{
		public class UnitMetaInfo
	{

			
		public UnitMetaInfo(int id, string name, Constant.Theater theater, int speed, int health, int dafaultBullet)
		{

		

				this.id = id;
				this.name = name;
				this.theater = theater;
				this.Speed = speed;
				this.health = health;
				this.dafaultBullet = dafaultBullet;
				
		}

		public int id {
				get;
				set;
		}

		public string name {
				get;
				set;
		}

		public Constant.Theater theater {
				get;
				set;
		}

		public int Speed {
				get;
				set;
		}

		public int health {
				get;
				set;
		}

		public int dafaultBullet {
				get;
				set;
		}


	}


}
