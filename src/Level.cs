using UnityEngine;

/// <summary>
/// LevelSelection sets tag to the zero-based level index and decides isLocked.
/// </summary>
public class Level : MonoBehaviour {
	public int tag;
	public bool isLocked = true;
	// Use this for initialization
	void Start () {
	
	}
	
}
