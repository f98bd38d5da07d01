/*
 * Carries four values for a cluster shot: an explosion time, a bullet speed, a cluster speed and a
 * cluster count. The constructor sets them in that order, and matching properties read or replace
 * each one with no checks.
 */
using UnityEngine;

public class ClusterDTO  
{

	private float explosionTime;
	private float bulletSpeed;
	private float clusterSpeed;
	private int clusterCount;


	public ClusterDTO(float pExpTime, float pBulletSpeed, float pClusterSpeed, int pClusterCount)
	{
		explosionTime = pExpTime;
		bulletSpeed = pBulletSpeed;
		clusterSpeed = pClusterSpeed;
		clusterCount = pClusterCount;
	}

	public float ExplosionTime
	{
		get
		{
			return explosionTime;
		}
		set
		{
			explosionTime = value;
		}
	}

	public float BulletSpeed
	{
		get
		{
			return bulletSpeed;
		}
		set
		{
			bulletSpeed = value;
		}
	}

	public float ClusterSpeed
	{
		get
		{
			return clusterSpeed;
		}
		set
		{
			clusterSpeed = value;
		}
	}

	public int ClusterCount
	{
		get
		{
			return clusterCount;
		}
		set
		{
			clusterCount = value;
		}
	}

}
