/*
 * Component that only exposes two float magnitudes, X and Y, for the Inspector.
 */
using UnityEngine;
public class TailDTO : MonoBehaviour 
{
	public float XMAGNITUDE, YMAGNITUDE;
}
