/*
 * Tracks elapsed seconds since a start point on Time.timeSinceLevelLoad, minus the paused time
 * that pause and resume accumulate. The getters and Toggle recompute the value only while the
 * timer is started and not paused. Otherwise they return the last stored reading, which stays -1
 * until the first reading.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	double start = -1;
	public bool isStarted = false;
	double seconds = -1;
	double startTime = -1;
	float timeDelay;
	public bool isPaused = false;
	double start_paused_seconds = -1;
	double paused_seconds = -1;

	public Timer ()
	{

	}

	public void reset(){
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void Stop(){
		reset ();

		isPaused = false;
		isStarted = false;
	}

	public void StartTimer()
	{
		// Calls are ignored while the timer is running, so the start point only moves after Stop
		// or reset.
		if (isStarted)
			return;

		reset ();

		startTime = 0;

		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}

	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void resume(){
		isPaused = false;

		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}
	public void Increment(float t)
	{
		start += t;
		// A later start lowers the elapsed time. Pushing start past the current time resets and
		// stops the timer.
		if (start > Time.timeSinceLevelLoad)
		{
			reset ();
		}
	}
	public void Decrement(float t)
	{
		start -= t;
		if (start < 0)
		{
			reset ();
		}
	}
	public int GetElapsedTime()
	{
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;


		} else {
			return (int)seconds;

		}
	}

	public float GetElapsedSeconds()
	{
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		} else {
			return (float)seconds;
		}
	}

	public bool Toggle()
	{
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;

			// Intervals are measured from the last true reading. With timeDelay 2, readings at
			// 2.1s and 4.2s return true, but a reading at 4.0s would not.
			if ((seconds - startTime) >= timeDelay) {
				startTime = seconds;
				return true;
			} else {
				return false;
			}
		}

		return false;
	}
}
