using UnityEngine;

public class Vehicle : MonoBehaviour {

	int damage;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Returns true only on the fifth hit; later hits return false again.
	/// </summary>
	public bool DoDamage()
	{
		damage++;

		if (damage == 5)
			return true;

		return false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
