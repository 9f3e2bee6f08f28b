using UnityEngine;

public class WPointVehicle : MonoBehaviour {

	public GameObject[] ob;

	private float secon=60;
	// Update is called once per frame
	void Update () {

		// Needs at least ten entries in ob; once secon goes below zero no more objects are
		// activated.
		secon-=Time.deltaTime;
		
		if (secon>=40 && secon<50)
		{
			ob[0].SetActive(true);
			ob[1].SetActive(true);
		}
		else if (secon>=30 && secon<40)
		{
			ob[2].SetActive(true);
			ob[3].SetActive(true);
		}

		else if (secon>=20 && secon<30)
		{
			ob[4].SetActive(true);
			ob[5].SetActive(true);
		}
		
		else if (secon>=10 && secon<20)
		{
			ob[6].SetActive(true);
			ob[7].SetActive(true);
		}
		else if (secon>=0 && secon<10)
		{
			ob[8].SetActive(true);
			ob[9].SetActive(true);
		}
	}
}
