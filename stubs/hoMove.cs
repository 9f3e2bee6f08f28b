// Stand-ins for the hoMove waypoint mover and the SmoothLookAt camera helper: small working
// replacements written from the game's calls. hoMove moves its object along its waypoints at speed;
// currentPoint counts the waypoints reached.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Vector3[] waypoints = new Vector3[0];
	public float speed;
	public int currentPoint;
	bool moving;

	public void StartMove() { moving = true; }
	public void ChangeSpeed(float value) { speed = value; }

	public void Reset()
	{
		moving = false;
		currentPoint = 0;
		if (waypoints.Length > 0) transform.position = waypoints[0];
	}

	public void StopAllAnimationAndHandsUp(GameObject target)
	{
		moving = false;
		target.animation.Stop();
		target.animation.Play("HandsUp");
	}

	void Update()
	{
		if (!moving || currentPoint + 1 >= waypoints.Length) return;
		Vector3 next = waypoints[currentPoint + 1];
		Vector3 way = next - transform.position;
		float step = speed * Time.deltaTime;
		if (way.magnitude <= step)
		{
			transform.position = next;
			currentPoint++;
			return;
		}
		transform.LookAt(next);
		transform.position += way.normalized * step;
	}
}

// SmoothLookAt turns its object toward target each frame.
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target) transform.LookAt(target);
	}
}
