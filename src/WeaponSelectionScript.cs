/*
 * Drives a weapon shop screen whose state lives in PlayerPrefs. Weapon i is owned when the key
 * "weapon"+i is 1, coins are stored under "totalcoins" and the chosen weapon under
 * "selectedWeapon". Start reads these keys, finds the scene's buttons and labels by name, and
 * wires the DialogButton click events to the handlers. The shared index picks the weapon shown,
 * its price and its label and power bar. The handlers hide the old index's visuals before changing
 * it, then refresh the cost and lock display. Once GameConstants.purchasingWeapon is set, the
 * purchase handlers return early.
 */
using UnityEngine;

public class WeaponSelectionScript : MonoBehaviour {

	private AudioClip buttonClick;
	public enum WeaponType{Rifle,
		Dragonov,
		Hawk, 
		MK11, 
		Mini}
	
	private GameObject selectButton, selectedButton, backButton;

	public GameObject[] weaponsArray;
	private Camera cam;
	public AudioClip music_background; 
	public GameObject[] weaponsLabelButtons;
	public GameObject[] powerBarsArray;
	/// <summary>
	/// The weapon currently shown. It must stay within the bounds of weaponsArray,
	/// weaponsLabelButtons, powerBarsArray and priceArray.
	/// </summary>
	int index = 0;
	private int unlockedIndex;
	private int limit;
	private int lastSelectedIndex;
	private AudioClip sound_buttonClick;
	private AudioSource audio_button;

	private WeaponType[] weapons = new WeaponType[]{WeaponType.Rifle,WeaponType.Dragonov,WeaponType.Hawk,WeaponType.MK11,WeaponType.Mini };
	/// <summary>
	/// Prices line up with weaponsArray by position, so index 1 costs 4500 coins.
	/// </summary>
	int[] priceArray = new int[]{950, 4500, 9700, 12500, 16300};
	int[] weaponPointsArray = new int[]{2,2,2,3,3};
	int[] weaponKillPowerArray = new int[]{13,13,10,10,10};

	private GameObject GunPassButton ;
	private GameObject UnlockAllButton;
	private GameObject LOCKED;
	private GameObject BuyButton;
	private GameObject GunPassBuyButton;
	private GameObject RestoreButton;
	private SceneSwitcher sceneSwitcher;
	
	private GameObject notEnoughCoinsDialog;
	private GameObject obj_Buy;
	private GameObject obj_Cost;
	private TextMesh text_Cost;
	private TextMesh text_total_cash;
	private TextMesh text_rank;

	bool isUnlockAll = false;
	int totalCash;
	int totalRank;
	/// <summary>
	/// Set only by label clicks. The buy handler saves it as the selected weapon.
	/// </summary>
	int lockedWeaponNum;

	// Use this for initialization
	void Start () {

		sceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent<SceneSwitcher> ();

		// Weapon 0 is marked as owned on every Start, so the first weapon never needs buying.
		PlayerPrefs.SetInt("weapon"+0,1);

		if (PlayerPrefs.GetInt ("unlock_all") == 1) {
					isUnlockAll = true;
		}
		
		// A missing key yields 0. A stored value outside the array bounds would throw on the next
		// line.
		index = PlayerPrefs.GetInt("selectedWeapon");
		lastSelectedIndex = index;
		weaponsLabelButtons [index].transform.GetChild (0).gameObject.SetActive (true);
	
		obj_Buy = GameObject.Find("text_Buy");
		obj_Buy.SetActive(false);

		obj_Cost = GameObject.Find("text_Cost");
		text_Cost = obj_Cost.GetComponent<TextMesh>();
		
		text_total_cash = GameObject.Find("text_total_cash").GetComponent<TextMesh>();
		text_rank = GameObject.Find("text_total_rank").GetComponent<TextMesh>();
		totalCash = PlayerPrefs.GetInt("totalcoins");
		text_total_cash.text = totalCash+"";
		totalRank = PlayerPrefs.GetInt("rank");
		// Shows the unlocked level count, defaulting to 1 when the key is absent.
		text_rank.text = PlayerPrefs.GetInt("unlockedlevels", 1)+"";

		// Hides every weapon and clears isUnlockAll if any weapon key is still 0, so the
		// unlock_all flag alone cannot hide the gun pass.
		for ( int i = 0 ; i < weaponsArray.Length ; i++)
		{
			weaponsArray[i].SetActive(false);
			if(PlayerPrefs.GetInt("weapon"+i) == 0)
			{
					isUnlockAll = false;
			}
		}

		powerBarsArray [index].SetActive (true);
		for (int i = 0; i < weaponsLabelButtons.Length; i++) {
			weaponsLabelButtons[i].GetComponent<DialogButton>().TouchDown_Click_Event += WeaponSelectionButton_OnClick;
		}


		weaponsArray[index].SetActive(true);

		limit = weaponsArray.Length;
		
		cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();

		backButton = GameObject.Find("BackButton");
		UnlockAllButton = GameObject.Find("UnlockAll");
		GunPassButton = GameObject.Find("GunPassButton");

		// The tween is named so GunPassButton_OnClickListener can stop this endless ping-pong by
		// name.
		iTween.ColorTo(GunPassButton,iTween.Hash("name","colorTween","color",Color.blue,"time",0.8f,"looptype",iTween.LoopType.pingPong));
		iTween.PunchScale (GunPassButton, iTween.Hash ("x", GunPassButton.transform.localScale.x + 1, "y", GunPassButton.transform.localScale.y + 1, "time", 0.9f));
		LOCKED= GameObject.Find("Locked");
		notEnoughCoinsDialog = GameObject.Find("NotEnoughCoinsDialog");

		// GameObject.Find returns only active objects, so these are looked up first and hidden
		// afterwards. Hiding them earlier would make Find return null.
		LOCKED.SetActive(false);
		notEnoughCoinsDialog.SetActive(false);
		UnlockAllButton.SetActive(false);

		if(isUnlockAll)
			GunPassButton.SetActive(false);
		
		BuyButton = GameObject.Find("BuyButton");

		BuyButton.GetComponent<DialogButton>().TouchDown_Click_Event += WeaponUnlockButton_OnClick;
		
		RestoreButton = GameObject.Find("RestoreButton");
		RestoreButton.SetActive(false);

		GunPassBuyButton = GameObject.Find("GunpassBuyButton");
		GunPassBuyButton.SetActive(false);

		GunPassBuyButton.GetComponent<DialogButton>().TouchDown_Click_Event += BuyAllWeapons_OnClick;

		GunPassButton.GetComponent<DialogButton> ().TouchDown_Click_Event += GunPassButton_OnClickListener;

		backButton.GetComponent<DialogButton>().TouchDown_Click_Event += backButton_OnClickListener;


		sound_buttonClick = (AudioClip)Resources.Load("Sound/Button Click2", typeof(AudioClip));

		// A dedicated, non-looping source for click sounds, which PlayButtonSound plays with
		// PlayOneShot.
		audio_button = gameObject.AddComponent<AudioSource>();
		audio_button.clip = sound_buttonClick;
		audio_button.playOnAwake = false;
		audio_button.Stop();
		audio_button.loop = false;
		audio_button.volume = 1f;
		audio_button.rolloffMode = AudioRolloffMode.Linear;

		BuyButton.SetActive(false);
		GunPassBuyButton.SetActive(false);

		// Persists the forced unlock of weapon 0.
		PlayerPrefs.Save ();
	}
	
	public void GunPassButton_OnClickListener(GameObject sender)
	{
		if (GameConstants.purchasingWeapon)
						return;

		if(GunPassBuyButton)
			GunPassBuyButton.SetActive(true);
		// Hides the current weapon and its label highlight before the unlock-all offer is shown.
		weaponsArray[index].SetActive(false);
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);

		UnlockAllButton.SetActive(true);
		
		PlayButtonSound();
		
		obj_Cost.SetActive(false);
		
		obj_Buy.SetActive(true);
		
		LOCKED.SetActive(false);
		
		// Stops the pulsing that Start began and settles the button on white.
		iTween.StopByName("colorTween");
		iTween.ColorTo(GunPassButton,iTween.Hash("color",Color.white,"time",0.4f));

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            FlurryAgent.Instance.logEvent("Gun Pass Button Click ");
        }
		BuyButton.SetActive(false);
	}

	public void BuyAllWeapons_OnClick(GameObject sender)
	{
		if (GameConstants.purchasingWeapon)
						return;

		Debug.Log("Buy All Weapons ");
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {

            FlurryAgent.Instance.logEvent("Buy All Weapon Click ");
        }
		PlayButtonSound();
		// The product id is the iOS package id followed by ".unlockallweapons".
		InAppStore.Purchase(AdNetworkID_IOS.APP_PACKAGE_IOS + ".unlockallweapons", gameObject);
	}

	/// <summary>
	/// productId is not checked. Any call marks every weapon as owned, sets unlock_all, saves, and
	/// then hides the purchase buttons.
	/// </summary>
	public void StoreSuccessfullPurchaseEventListener(string productId)
	{
		
		isUnlockAll = true;

		for( int i = 0 ; i < weaponsArray.Length ; i++ )
		{
			PlayerPrefs.SetInt("weapon"+i,1);
		}
		PlayerPrefs.SetInt ("unlock_all", 1);

		PlayerPrefs.Save ();

		if(LOCKED)
			LOCKED.SetActive(false);

		GunPassButton.SetActive(false);
		UnlockAllButton.SetActive(false);
		BuyButton.SetActive(false);

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            FlurryAgent.Instance.logEvent("Unlock All Purchase");
        }
		
	}


	public void ShowInsufficientPointDialog()
	{
		// Shows the coin dialog and calls SetActive(false) on every DialogButton behind it.
		// OkButton_OnClick reverses this.
		notEnoughCoinsDialog.SetActive(true);

		weaponsArray[index].SetActive(false);

		LOCKED.SetActive(false);

		for (int i = 0; i < weaponsLabelButtons.Length; i++) {
			weaponsLabelButtons[i].GetComponent<DialogButton>().SetActive(false);
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
		}

		backButton.GetComponent<DialogButton>().SetActive(false);
	
		BuyButton.GetComponent<DialogButton>().SetActive(false);
		
		if(!isUnlockAll)
		{
			GunPassButton.GetComponent<DialogButton>().SetActive(false);
			GunPassBuyButton.GetComponent<DialogButton>().SetActive(false);
			
			LOCKED.SetActive(false);
			
			UnlockAllButton.SetActive(false);
		}
	}

	public void RestorButton_OnClick(GameObject sender)
	{
		if (GameConstants.purchasingWeapon)
						return;

		PlayButtonSound();

		// This leaves purchasingWeapon true, and nothing in this class resets it. After this, the
		// GunPass, BuyAll, WeaponUnlock and Restore handlers all return early.
		GameConstants.purchasingWeapon = true;
	}


	public void WeaponUnlockButton_OnClick(GameObject sender)
	{
		if (GameConstants.purchasingWeapon)
						return;

		obj_Cost.SetActive(true);
		
		obj_Buy.SetActive(false);

		Debug.Log ("WeaponUnlockButton_OnClick");

		BuyButton.SetActive(true);
		
		// When coins are short, the buy button and the cost stay visible and only the click sound
		// plays. No coins or unlocks change.
		if(totalCash < priceArray[index])
		{
			PlayButtonSound();
			return;
		}

		// For example, 5000 coins buying index 1 at 4500 leaves 500, which is saved along with
		// weapon1 marked as owned.
		totalCash -= priceArray[index];

		if(totalCash < 0)
			totalCash = 0;

		LOCKED.SetActive(false);
		BuyButton.SetActive(false);
		obj_Cost.SetActive(false);

		PlayerPrefs.SetInt("totalcoins",totalCash);
		PlayerPrefs.SetInt("weapon"+index,1);
		PlayerPrefs.Save();

		// Reads the just-saved value back so that GameConstants.totalCash matches PlayerPrefs.
		GameConstants.totalCash = PlayerPrefs.GetInt("totalcoins",0);

		text_total_cash.text = totalCash+"";

		bool status=true;
		// The gun pass is hidden once every weapon key is 1.
		for( int i = 0 ; i < weaponsArray.Length ; i++ )
		{
			if(PlayerPrefs.GetInt("weapon"+i) == 0)
			{
				status=false;
			}
		}

		if(status)
		{
			GunPassButton.SetActive(false);
		}

		text_Cost.text = "0";

		// lockedWeaponNum changes only on label clicks, so the weapon saved here is the last one
		// picked by label, even after next or previous.
		lastSelectedIndex = lockedWeaponNum;
		PlayerPrefs.SetInt("selectedWeapon",lastSelectedIndex);

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            FlurryAgent.Instance.logEvent("Weapon Unlocked " + weaponsArray[index].name);
        }
		PlayButtonSound();
	}

	public void OkButton_OnClick(GameObject sender)
	{
		notEnoughCoinsDialog.SetActive(false);

		weaponsArray[index].SetActive(true);
		
		for (int i = 0; i < weaponsLabelButtons.Length; i++) {
			weaponsLabelButtons[i].GetComponent<DialogButton>().SetActive(true);
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.GetComponent<DialogButton>().SetActive(true);
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.GetComponent<DialogButton>().SetActive(true);
		}

		// The dialog hid the label highlights, and only the current index's highlight is shown
		// again.
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);
		
		backButton.GetComponent<DialogButton>().SetActive(true);
	
		BuyButton.GetComponent<DialogButton>().SetActive(true);

		if(!isUnlockAll)
		{
			GunPassButton.GetComponent<DialogButton>().SetActive(true);
			GunPassBuyButton.GetComponent<DialogButton>().SetActive(true);
			LOCKED.SetActive(false);

		}

		// Shows LOCKED again if the current weapon is still unowned.
		checkedLockedStatus();
		
		PlayButtonSound();
	}	

	public void WeaponSelectionButton_OnClick(GameObject sender)
	{
		BuyButton.SetActive(true);
		obj_Cost.SetActive(true);

		if(GunPassBuyButton)
			GunPassBuyButton.SetActive(false);

		obj_Buy.SetActive(false);
		
		// The old index's model, highlight and power bar must be hidden before index is replaced,
		// or they stay visible.
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);
		weaponsArray[index].SetActive(false);
		
		powerBarsArray[index].SetActive(false);

		// Tagging on the clicked label's DialogButton is the weapon's position, so it must be a
		// valid index.
		index = sender.GetComponent<DialogButton>().Tagging;

		lockedWeaponNum = index;

		// An owned weapon shows no price or buy button and becomes lastSelectedIndex. A locked
		// weapon keeps the buy button shown above.
		if(PlayerPrefs.GetInt("weapon"+index) == 1)
		{
			BuyButton.SetActive(false);
			obj_Cost.SetActive(false);

			lastSelectedIndex = index;
		}
		
		weaponsArray[index].SetActive(true);

		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);

		powerBarsArray[index].SetActive(true);
		
		PlayButtonSound();

		checkSelectedWeapon();
	}

	public void selectButton_OnClickListener()
	{
		selectedButton.SetActive(true);
		selectButton.SetActive(false);

		lastSelectedIndex = index;
		
		PlayButtonSound();
		
		PlayerPrefs.SetInt("selectedWeapon",lastSelectedIndex);
		PlayerPrefs.Save();
	}
	
	public void playButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
	}
	
	public void backButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();
		
		playButton_OnClickListener(null);
	}

	void Update()
	{
		// On Android, the back key closes the coin dialog when it is open, and otherwise acts as
		// the back button.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if(Application.platform == RuntimePlatform.Android)
			{
				if(notEnoughCoinsDialog.activeSelf)
				{
					OkButton_OnClick(null);
				}
				else
					backButton_OnClickListener(null);
			}
		}

	}
	
	public void nextButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();

		weaponsArray[index].SetActive(false);
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);

		index++;

		// Wraps forward, so from the last of the five weapons (index 4), next returns to 0.
		if(index >= weapons.Length)
		{
			index = 0;
		}

		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);
		weaponsArray[index].SetActive(true);
		
		checkSelectedWeapon();
	}
	
	public void previousButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound();

		weaponsArray[index].SetActive(false);
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);

		index--;

		// Wraps backward, so from 0, previous goes to the last weaponsArray entry.
		if(index < 0)
		{
			index = weaponsArray.Length - 1;
		}
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);
		weaponsArray[index].SetActive(true);
		checkSelectedWeapon();
	}
	
	public void checkedLockedStatus()
	{
		if(LOCKED)
		{
			LOCKED.SetActive(false);
			// The default of 0 treats a missing key as locked.
			if(PlayerPrefs.GetInt("weapon"+index,0) == 0)
			{
				LOCKED.SetActive(true);
			}
		}
	}
	
	public void checkSelectedWeapon()
	{
		// A locked weapon at index 2 shows "9700", while an owned weapon shows "0".
		if(PlayerPrefs.GetInt("weapon"+index) == 0 )
		{
			text_Cost.text = priceArray[index]+"";
		}		
		else
		{
			text_Cost.text = "0";
		}
		
		checkedLockedStatus();
		// Any selection change also hides the unlock-all offer that the gun pass click shows.
		UnlockAllButton.SetActive(false);
	}

	public void weaponUnlockedAfterPurchase()
	{
		LOCKED.SetActive(false);
		BuyButton.SetActive(false);
		GunPassButton.SetActive(false);
		GunPassBuyButton.SetActive(false);
		obj_Buy.SetActive(false);
		obj_Cost.SetActive(false);
		// Places the restore button where the gun pass button was.
		RestoreButton.transform.position = GunPassButton.transform.position;
	}
	
	private void PlayButtonSound()
	{
		// PlayOneShot lets overlapping clicks layer instead of cutting each other off.
		audio_button.PlayOneShot(sound_buttonClick);
	}


}
