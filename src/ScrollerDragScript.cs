using UnityEngine;

/// <summary>
/// The on-screen control: dragged within its background it turns the aircraft (across) and climbs
/// or sinks it (up and down), and stays where it is left.
/// </summary>
public class ScrollerDragScript : MonoBehaviour {
	public float range = 2f;
	private Camera cam;
	private AirCraftHandler aircraft;
	private Vector3 offset;

	void Awake () {
		cam = GameObject.Find("Hud Camera").GetComponent<Camera>();
		aircraft = GameObject.FindGameObjectWithTag("Player").GetComponent<AirCraftHandler>();
	}

	void OnMouseDown () {
		offset = transform.position - cam.ScreenToWorldPoint(Input.mousePosition);
	}

	void OnMouseDrag () {
		Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition) + offset - transform.parent.position;
		transform.localPosition = new Vector3(Mathf.Clamp(p.x, -range, range), Mathf.Clamp(p.y, -range, range), transform.localPosition.z);
		aircraft.SetHeliRotation(transform.localPosition.x / range);
		aircraft.SetMovement(transform.localPosition.y / range);
	}

	public void Reset () {
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
		aircraft.SetHeliRotation(0);
		aircraft.SetMovement(0);
	}
}
