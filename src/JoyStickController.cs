using UnityEngine;

public class JoyStickController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Bank and horizontal input get the same value, and heliScript must be assigned before either
	/// setter runs.
	/// </summary>
	public void SetHeliRotation(float val){
		heliScript.bank = val;
		heliScript.h = val;
	}
	public void SetMovement(float val){
		heliScript.v = val;
	}
	public BBHelicopterScript heliScript;
}
