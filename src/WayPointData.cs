/*
 * Pairs a 2D point with a speed value; the constructor sets both, and the properties can replace
 * either.
 */
using UnityEngine;

public class WayPointData  
{
	Vector2 mPoint;
	float mSpeed;

	public WayPointData(Vector2 _Points, float  _Speed)
	{
		mPoint = _Points;
		mSpeed = _Speed;
	}

	public Vector2 Points
	{
		get 
		{
			return mPoint;
		}
		set 
		{
			mPoint = value;
		}
	}
	public float Speed
	{
		get 
		{
			return mSpeed;
		}
		set 
		{
			mSpeed = value;
		}
	}


}
