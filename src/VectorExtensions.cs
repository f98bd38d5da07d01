/*
 * Extension methods that return new vectors, one with X replaced and one with Y increased.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public static class VectorExtensions
	{
		public static Vector3 SetX(this Vector3 v, float x)
		{
			return new Vector3(x, v.y, v.z);
		}

		public static Vector2 IncrementY(this Vector2 v, float dy)
		{
			return new Vector2(v.x, v.y + dy);
		}
	}
}
