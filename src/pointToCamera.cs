using UnityEngine;

public class pointToCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Resetting to identity every frame keeps the object upright in world space whatever its
		// parent does.
		this.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);

	}
}
