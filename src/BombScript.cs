using UnityEngine;

public class BombScript : MonoBehaviour
{
	public bool TriggerFire;
	public LayerMask layerMask;
}
