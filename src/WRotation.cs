/*
 * Casts a ray up to 130 units forward from testcube1 every frame. If it hits a collider tagged as
 * a vehicle or the player, it stops the hoMove component and sets GameConstants.laser. On a clear
 * path it restores the speed cached in Start and spins the four wheels.
 */
using UnityEngine;

public class WRotation : MonoBehaviour {

	public GameObject[] wheel;
	RaycastHit hit;

	float speed;
	public GameObject testcube1;
	// Use this for initialization
	void Start () {
	
		// Read in Start, before any ChangeSpeed call, so the original value can be restored later.
		speed=GetComponent<hoMove>().speed;
	}
	
	// Update is called once per frame
	void Update () {


		Vector3 forward = testcube1.transform.TransformDirection(Vector3.forward);
		
		if (Physics.Raycast(testcube1.transform.position, forward,out hit,130))
		{
        if (hit.collider.tag=="OverspeedVehicle" || hit.collider.tag=="WaypointVehicle" || hit.collider.tag=="PoliceCar" || hit.collider.tag=="Player")
        {
        GameConstants.laser = true;
        GetComponent<hoMove>().ChangeSpeed(0);

        if (gameObject.tag=="OverspeedVehicle" && hit.collider.tag=="PoliceCar")
        {
        GameConstants.animationComplete =true;
        }
        }
        else
        {

        GetComponent<hoMove>().ChangeSpeed(speed);

        // Rotation is applied per frame without deltaTime. With speed 100, each of wheel[0] to
        // wheel[3] turns 10 degrees per frame.
        wheel[0].transform.Rotate(new Vector3(speed-90,0,0));
        wheel[1].transform.Rotate(new Vector3(speed-90,0,0));
        wheel[2].transform.Rotate(new Vector3(speed-90,0,0));
        wheel[3].transform.Rotate(new Vector3(speed-90,0,0));

        }
        }
        else
        {
        
        GetComponent<hoMove>().ChangeSpeed(speed);

        wheel[0].transform.Rotate(new Vector3(speed-90,0,0));
        wheel[1].transform.Rotate(new Vector3(speed-90,0,0));
        wheel[2].transform.Rotate(new Vector3(speed-90,0,0));
        wheel[3].transform.Rotate(new Vector3(speed-90,0,0));

        }


	}
}
