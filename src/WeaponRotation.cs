using UnityEngine;

public class WeaponRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// One degree per frame about the local Y axis.
		transform.Rotate(0,1,0,Space.Self);
	}
}
