using UnityEngine;

/// <summary>
/// Flies the helicopter while its body is not kinematic: forward at a cruising speed, turning by
/// h, climbing or sinking by v and banking by bank. altitude is its height.
/// </summary>
public class BBHelicopterScript : MonoBehaviour {
	public float h;
	public float bank;
	public float v;
	public float altitude;
	public float cruiseSpeed = 30f;
	public float turnSpeed = 45f;
	public float climbSpeed = 10f;
	public float bankAngle = 30f;

	void Update () {
		if (!rigidbody.isKinematic) {
			Vector3 angles = transform.eulerAngles;
			transform.eulerAngles = new Vector3(angles.x, angles.y + h * turnSpeed * Time.deltaTime, -bank * bankAngle);
			transform.position += transform.TransformDirection(Vector3.forward) * cruiseSpeed * Time.deltaTime + Vector3.up * v * climbSpeed * Time.deltaTime;
		}
		altitude = transform.position.y;
	}

	public void ResetHeli () {
		h = 0;
		bank = 0;
		v = 0;
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
}
