using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reports each hurdle that the aircraft flies through to AirCraftHandler.CheckMissionStat and
/// switches that hurdle off.
/// </summary>
public class Sensor : MonoBehaviour {
	private AirCraftHandler aircraft;
	private List<GameObject> passedHurdles = new List<GameObject>();

	void Awake () {
		aircraft = GameObject.FindGameObjectWithTag("Player").GetComponent<AirCraftHandler>();
	}

	void OnTriggerEnter(Collider other) {
		Hurdle hurdle = other.GetComponent<Hurdle>();
		if (hurdle == null) {
			return;
		}
		other.gameObject.SetActive(false);
		passedHurdles.Add(other.gameObject);
		aircraft.CheckMissionStat(hurdle.tag);
	}

	// The level's hurdles have been switched on again, so the passed ones are forgotten.
	public void ResetAdjustments() {
		passedHurdles.Clear();
	}

	public void Reset() {
		for (int i = 0; i < passedHurdles.Count; i++) {
			passedHurdles[i].SetActive(true);
		}
		passedHurdles.Clear();
	}
}
