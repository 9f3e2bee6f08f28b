using UnityEngine;

public class WPointVehicle : MonoBehaviour {

	public GameObject[] ob;

	private float secondsLeft=60;
	// Update is called once per frame
	void Update () {

		// Needs at least ten entries in ob; once secondsLeft goes below zero no more objects are
		// activated.
		secondsLeft-=Time.deltaTime;
		
		if (secondsLeft>=40 && secondsLeft<50)
		{
			ob[0].SetActive(true);
			ob[1].SetActive(true);
		}
		else if (secondsLeft>=30 && secondsLeft<40)
		{
			ob[2].SetActive(true);
			ob[3].SetActive(true);
		}

		else if (secondsLeft>=20 && secondsLeft<30)
		{
			ob[4].SetActive(true);
			ob[5].SetActive(true);
		}
		
		else if (secondsLeft>=10 && secondsLeft<20)
		{
			ob[6].SetActive(true);
			ob[7].SetActive(true);
		}
		else if (secondsLeft>=0 && secondsLeft<10)
		{
			ob[8].SetActive(true);
			ob[9].SetActive(true);
		}
	}
}
