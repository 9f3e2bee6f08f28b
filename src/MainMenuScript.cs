/*
 * Runs the main menu. Awake sets the ad flag from the PlayerPrefs key "removeads", and Start finds
 * the menu buttons by name, subscribes handlers to their DialogButton click events, starts a
 * looping pulse on the Play button, and wires the exit dialog. Escape opens that dialog and
 * disables the Play and "more" colliders until No re-enables them or Yes quits. Purchase and
 * restore callbacks update the ad flag and the unlock keys that LevelSelection reads.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class MainMenuScript : MonoBehaviour {
	private DialogButton button_likeit;
	private DialogButton button_notnow;
	private DialogButton removeAdsButton;
	private DialogButton restoreButton;
	
	
	public GameObject exit;
	public GameObject yesExit;
	public GameObject noExit;
	
	/// <summary>
	/// These Java handles are assigned only on Android, in Start.
	/// </summary>
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	
	

	/// <summary>
	/// Used as the level number in mission keys and in "selectedLevel"; nothing in this class
	/// changes it from 1.
	/// </summary>
	private int index = 1;
	private int missionIndex = 1;
	
	
	[DllImport("__Internal")]
    private static extern void sendMail(string subject);
	
	
	private GameObject lockedMissionDialog;
	private GameObject selectedMission;
	private TextMesh text_cash;
	private TextMesh text_rank;
	private GameObject ButtonSoundObject;
	
	private GameObject Logo;
	private GameObject PlayButton;
	private GameObject more;
	
	
	private SceneSwitcher sceneSwitcher;
	
	void OnApplicationQuit()    
		{        
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called"); 
			
			// Ends the agent's session when the application quits.
			FlurryAgent.Instance.onEndSession();
			
		}
	
	void Awake(){
		
		// Awake runs before any Start, so this flag is settled before Start reads it. It resets to
		// true on each wake, and only a stored "removeads" of 1 turns it off.
		GameConstants.isAdsEnabled = true;
		
		if(PlayerPrefs.GetInt("removeads",0) == 1)
		{
			GameConstants.isAdsEnabled = false;
		}
		
		if(GameConstants.isAdsEnabled)
		{
			AdNetwork.Instance.requestLeadbolt();
			Debug.Log("### Ads    Loaded AdNetworks");
			
		}
		
	}
	
	void OnEnable()
	{
		// restoreButton stays null until Start runs, so the first enable does nothing; later
		// enables hide the button when GameConstants reports restore as disabled.
		if(restoreButton != null)
		{
		if(GameConstants.isRestoreButtonDisabled()){
			restoreButton.gameObject.SetActive(false);
		}
		Debug.Log("MainMenu OnEnable()");

		}

	}
	
	
	
	void Start () {		
		if(GameConstants.isAdsEnabled)
		{
		 }
		
		sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		PlayButton = GameObject.Find("PlayButton");
		PlayButton.GetComponent<DialogButton>().TouchDown_Click_Event += playButton_OnClickListener;
		
		
		GameObject.Find("more").GetComponent<DialogButton>().TouchDown_Click_Event += moreButton_OnClickListener;
		
		// If no RestoreButton exists, restoreButton stays null, which OnEnable checks. The button
		// is shown only while ads are enabled.
		if(GameObject.Find("RestoreButton")){
			restoreButton = GameObject.Find("RestoreButton").GetComponent<DialogButton>();
			restoreButton.TouchDown_Click_Event += RestoreButton_OnClick;
			restoreButton.gameObject.SetActive(GameConstants.isAdsEnabled);
			}
		
		if(GameObject.Find("RemoveAdsButton")){
			removeAdsButton = GameObject.Find("RemoveAdsButton").GetComponent<DialogButton>();	
			removeAdsButton.TouchDown_Click_Event += RemoveAdsButton_OnClick;
			removeAdsButton.gameObject.SetActive(GameConstants.isAdsEnabled);
			}
		
		ButtonSoundObject = GameObject.Find("ButtonSoundObject");
		
		
		// Stopping the Play button's tweens first keeps a fresh ScaleTo from being stacked on an
		// older one.
		iTween.Stop(PlayButton);
		
		// Pulses the scale to 0.35 over one second in a ping-pong loop, ignoring timescale so that
		// it still animates when time is paused.
		iTween.ScaleTo(PlayButton,iTween.Hash("name","play","x",0.35f,"y",0.35f,"z",0.35f,"time",1f,"ignoretimescale",true,"easetype",iTween.EaseType.easeInOutBack,"looptype",iTween.LoopType.pingPong));
		
		PlayerPrefs.Save();

		yesExit.GetComponent<DialogButton>().TouchDown_Click_Event += this.Exit_YesButton_OnClickListener;
		noExit.GetComponent<DialogButton>().TouchDown_Click_Event += this.Exit_NoButton_OnClickListener;
		
		if(Application.platform == RuntimePlatform.Android){	
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			
			// Android only: gets the Java singleton through its static "instance" method and asks
			// it to build the exit dialog.
			exitClassObject.Call("CreateExitDialog");
		}

	}
	public void Exit_YesButton_OnClickListener(GameObject sender){
		PlayButtonSound();
		
		Application.Quit();
	}
	
	public void Exit_NoButton_OnClickListener(GameObject sender){
		PlayButtonSound();

		// Undoes the collider disabling that Escape performs in Update.
		PlayButton.GetComponent<BoxCollider>().enabled = true;
		GameObject.Find("more").GetComponent<BoxCollider>().enabled = true;
		exit.SetActive(false);
	}
	//---------------------------- RESTORE BUTTON CLICK LISTENER -------------------------//
	public void RestoreButton_OnClick(GameObject sender){
		InAppStore.Restore(gameObject);
	}
	
	
	
	public void StoreSuccessRestoreEventListener(string productId)
	{ 
		// Product ids are the iOS package name plus a suffix. A restored ".unlockall" writes the
		// same keys as the LevelSelection purchase, so level selection opens every level.
		if(productId == AdNetworkID_IOS.APP_PACKAGE_IOS + ".removeads")
		{
			Debug.Log("**** MainMenu:  RestoreSuccessfullEventListener:-" + productId + "-");
					GameConstants.DisableAds();
					
					if(GameObject.Find("RemoveAdsButton") != null)
					{
					// GameObject.Find does not return inactive objects, so an already hidden
					// button is skipped.
					GameObject.Find("RemoveAdsButton").SetActive(false);
					}
		}
		else if(productId == AdNetworkID_IOS.APP_PACKAGE_IOS + ".unlockall")
		{
			Debug.Log("**** MainMenu:  RestoreSuccessfullEventListener:-" + productId + "-");
			PlayerPrefs.SetInt("unlockedlevels",GameConstants.totalLevels);
			PlayerPrefs.SetInt("unlocked",1);
			PlayerPrefs.Save();
			Debug.Log("Unlocked All Levels ");
		}
		
		// The restore button is hidden after any restored product, matched or not.
		if(GameObject.Find("RestoreButton") != null)
					{
					GameObject.Find("RestoreButton").SetActive(false);
					}
	}
	
public void RemoveAdsButton_OnClick(GameObject sender){
		InAppStore.Purchase(AdNetworkID_IOS.APP_PACKAGE_IOS + ".removeads", gameObject);
	}
	
	public void StoreSuccessfullPurchaseEventListener(string productId)
	{ 	
					// Ads are disabled for any purchased product id, with no check of which one.
					GameConstants.DisableAds();

					if(removeAdsButton != null)
					{
						removeAdsButton.gameObject.SetActive(false);
					}
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			FlurryAgent.Instance.logEvent("PURCHASED");
		}
	}
	
	private void missionSelectionButton_OnClickListener(GameObject sender){
		PlayButtonSound();
		int missionNo = sender.GetComponent<DialogButton>().Tagging;
		// The key combines index and the button's Tagging, for example "l1m2". A stored 1 means
		// unlocked, and a missing key reads 0, which means locked.
		if(PlayerPrefs.GetInt("l"+index+"m"+missionNo) == 1){		
			GameConstants.levelNo = index;
			selectedMission.GetComponent<DialogButton>().Normal();	
			sender.GetComponent<DialogButton>().Selected();
			selectedMission = sender;
		}else{
			sender.GetComponent<DialogButton>().Normal();
			lockedMissionDialog.SetActive(true);
			// Disables every Button-tagged DialogButton while the dialog shows;
			// lockedMissionOkButton_OnClickListener re-enables them.
			GameObject[] btns = GameObject.FindGameObjectsWithTag("Button");
			for(int i = 0 ; i < btns.Length ; i++){
			btns[i].GetComponent<DialogButton>().SetActive(false);
			}
		}
	}
	
	
	
	public void lockedMissionOkButton_OnClickListener(GameObject sender){
		PlayButtonSound();
			GameObject[] btns = GameObject.FindGameObjectsWithTag("Button");
		
			lockedMissionDialog.SetActive(false);
		
			for(int i = 0 ; i < btns.Length ; i++){
			btns[i].GetComponent<DialogButton>().SetActive(true);
			}
	}	
	
	
	
	public void RateusButton_OnClickListener(GameObject sender){
		// Android opens the store page built from the package name; other platforms play the click
		// sound and open the configured store URL.
		if(Application.platform == RuntimePlatform.Android){
		Application.OpenURL("market://details?id=" + GameUtils.PACKAGE_NAME);			
		}else{
			PlayButtonSound();			
			Application.OpenURL(AdNetworkID_IOS.APP_STORE_URL);
		}
	
	}
	
	void Update () {	
	
		// The Escape key doubles as the Android back key.
		if (Input.GetKeyUp(KeyCode.Escape) && gameObject.activeSelf == true)
		{
			exit.SetActive(true);
			
			PlayButton.GetComponent<BoxCollider>().enabled = false;
			GameObject.Find("more").GetComponent<BoxCollider>().enabled = false;
			
			// Shows the ad only when online, on Android, and with ads enabled.
			if(Utils.isInternetConnected() && Application.platform == RuntimePlatform.Android && GameConstants.isAdsEnabled) {
						AdNetwork.Instance.showHeyzap();
			}
		}

		
	}
	
	private void playButton_OnClickListener(GameObject obj){
		// The switcher is given the current menu scene, as in storeButton_OnClickListener.
		sceneSwitcher.LoadLevelSelectionScene(sceneSwitcher.GetMainMenuScene());
		PlayButtonSound();
	}
	
	private void GameStartButton_OnClickListener(GameObject sender){
		PlayButtonSound();
		// Saves the chosen level name, for example "Level1", before loading the weapon selection
		// scene.
		PlayerPrefs.SetString("selectedLevel","Level"+index);
		PlayerPrefs.Save();
		Application.LoadLevel("WeaponSelectionScene");
	}
	
	private void storeButton_OnClickListener(GameObject sender){
		sceneSwitcher.LoadWeaponSelectionScene(sceneSwitcher.GetMainMenuScene());
		PlayButtonSound();
	}
	
	private void moreButton_OnClickListener(GameObject obj){
		PlayButtonSound();
		Debug.Log("more");
		Application.OpenURL(GameUtils.MORE_APPS_URL);
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
		FlurryAgent.Instance.logEvent("More Button Clicked " );
		}

	}
	
	private void feedbackButton_OnClickListener(GameObject obj){
		PlayButtonSound();
		SendFeedbackMail();
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
		FlurryAgent.Instance.logEvent("Feedback Button Clicked");
		} 
	}
	
	public void SendFeedbackMail(){

		AndroidJavaObject mailClass;
		AndroidJavaClass mailClassStatic;
		mailClassStatic= new AndroidJavaClass("com.fenrevel.emailcompose.EmailActivity");
		mailClass = mailClassStatic.CallStatic<AndroidJavaObject>("instance");
		// Passes the subject, package name, version and address from GameUtils to the Java
		// singleton's sendEmail.
		mailClass.Call("sendEmail",GameUtils.EMAIL_SUBJECT,GameUtils.PACKAGE_NAME,GameUtils.EMAIL_VERSION,GameUtils.EMAIL_ID); 
	}
	
	
	void PlayButtonSound()
	{
	 	// ButtonSoundObject is found in Start, so calling this before Start would hit a null
	 	// reference.
	 	ButtonSoundObject.audio.Play();	
	}
	
}
