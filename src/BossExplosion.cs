using UnityEngine;

public class BossExplosion : MonoBehaviour {


	public GameObject Explosion;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only shows the Explosion object; it does not hide or destroy the boss.
	/// </summary>
	public void Explode()
	{
		Explosion.SetActive(true);
	}
}
