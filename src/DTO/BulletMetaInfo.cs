/*
 * Bundles the id, speed, demage value, sprite name and pattern given to the constructor into
 * auto-properties that stay writable. Nothing is checked, so a null sprite name is stored as
 * given.
 */
using UnityEngine;

namespace DTO
{
		/// <summary>
		/// Stats for one bullet type.
		/// </summary>
		public class BulletMetaInfo
		{
				public BulletMetaInfo(int id,int speed, int demage, string spriteName, Constant.Bullet_Pattern pattern)
				{

						this.id = id;
						this.Speed = speed;
						this.demage = demage;
						this.pattern = pattern;
						this.spriteName = spriteName;
				
				}

				public int id {
						get;
						set;
				}

				public int Speed {
						get;
						set;
				}

				public int demage {
						get;
						set;
				}

				public string spriteName {
						get;
						set;
				}

				public Constant.Bullet_Pattern pattern {
						get;
						set;
				}
		}

}
