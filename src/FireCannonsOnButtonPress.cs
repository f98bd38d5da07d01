using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A group of cannons fired together, as the player's rocket pods are.
/// </summary>
public class FireCannonsOnButtonPress : MonoBehaviour
{
	public List<Cannon> cannons = new List<Cannon>();

	public void fire()
	{
		foreach (Cannon c in cannons)
			c.fire();
	}
}
