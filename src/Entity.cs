using UnityEngine;

/// <summary>
/// Base of the player and its bullets: the area they may be in.
/// </summary>
public class Entity : MonoBehaviour
{
	public Vector2 minPosLimits;
	public Vector2 maxPosLimits;

	protected void Start()
	{
	}

	public virtual bool isOutOfBound()
	{
		Vector3 p = transform.position;
		return p.x < minPosLimits.x || p.x > maxPosLimits.x || p.y < minPosLimits.y || p.y > maxPosLimits.y;
	}
}
