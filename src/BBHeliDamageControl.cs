using UnityEngine;

/// <summary>
/// A collision in flight crashes the aircraft once: its renderers go off and the level fails.
/// </summary>
public class BBHeliDamageControl : MonoBehaviour {
	private bool isCrashed = false;

	void OnCollisionEnter(Collision collision) {
		if (isCrashed || rigidbody.isKinematic || GameConstants.isGameOver) {
			return;
		}
		isCrashed = true;
		GameConstants.isCrashed = true;
		GameConstants.isGameOver = true;
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < renderers.Length; i++) {
			renderers[i].enabled = false;
		}
		GetComponent<AirCraftHandler>().ShowMissionStatMessage("Crashed", "MissionFailed");
	}

	public void Reset() {
		isCrashed = false;
	}
}
