/*
 * Moves a carrier without end between randomly chosen child points of targets. It first slerps to
 * face the chosen point over RotateTime seconds, then lerps there over MoveTime seconds, then
 * picks another point and starts over from where it stands.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarrierMovement : MonoBehaviour {

	public GameObject targets;
	private Transform[] trans;
	private int index;
	
	private Quaternion IR;
	private Quaternion FR;
	
	private Vector3 IP;
	private Vector3 FP;
	
	private float RotationTimer;
	public int RotateTime;
	
	private float MovementTimer;
	public int MoveTime;

	List<Transform> childrens = new List<Transform>();

	// Use this for initialization
	void Start () {
		IP = transform.position;
		IR = transform.rotation;

		// GetComponentsInChildren also returns the targets object's own transform; any transform
		// named AirCareerTargets is left out.
		trans = targets.GetComponentsInChildren<Transform> ();
		foreach (Transform t in trans) {
			if(!t.name.Equals("AirCareerTargets"))
				childrens.Add(t);
		}

		trans = childrens.ToArray ();
		// Needs at least one point; the integer Range excludes its upper bound.
		index = Random.Range (0, trans.Length);
		FR = Quaternion.LookRotation (trans[index].transform.position - transform.position, Vector3.up);
		FP = trans[index].transform.position;
		RotationTimer = 0;
		MovementTimer = 0;
		// These overwrite Inspector values; at 20000 seconds a single turn takes over five hours.
		RotateTime = 20000;
		MoveTime = 50000;
	}
	
	// Update is called once per frame
	void Update () {
		if (RotationTimer < RotateTime) {
			RotationTimer += Time.deltaTime;
			transform.rotation = Quaternion.Slerp(IR, FR, RotationTimer/RotateTime);	
		} else if (transform.position != FP && MovementTimer < MoveTime) {
			MovementTimer += Time.deltaTime;
			transform.position = Vector3.Lerp(IP, FP, MovementTimer/MoveTime);	
		} else {
				// Another target than the one just reached is picked.
				index = (index + Random.Range(1, trans.Length)) % trans.Length;
				IP = transform.position;
				IR = transform.rotation;
				RotationTimer = 0;
				MovementTimer = 0;
				FR = Quaternion.LookRotation (trans[index].transform.position - transform.position, Vector3.up);
				FP = trans[index].transform.position;
		}
	}
}
