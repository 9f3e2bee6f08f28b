using UnityEngine;

public class Loading : MonoBehaviour {
	/// <summary>
	/// It define the state of traffic car like position ,which car is active
	/// </summary>
	public GameObject trafficCar;
	public GameObject[] normalCar;
	public GameObject loadAnimCam;
	public GameObject attackPosition;//attackPosition Object

	void Start () {
		if(GameConstants.levelNo==0)
		{
			// The upper bound of the int Random.Range is exclusive, so the index is 0 to 2 and
			// normalCar needs at least three entries.
			int rndSelection = Random.Range(0,3);
			normalCar[rndSelection].SetActive(true);
		}
	}
	/// <summary>
	/// Enable play cars camera
	/// </summary>
	void Update () {
		// Checked every frame until the traffic car is active. Then the cameras switch and this
		// object disables itself, so the switch happens once.
		if(trafficCar.activeInHierarchy)
		{
			if (GameConstants.levelNo==0)
			{
				loadAnimCam.SetActive(true);
				attackPosition.SetActive(false);
			}else{
			attackPosition.SetActive(true);
			}
			this.gameObject.SetActive(false);
		}
	}
}
