/*
 * Runs one play session of a helicopter game in a Unity scene. Start looks up scene objects by
 * name, wires the dialog buttons and places the craft. In mission modes it then waits for the Fly
 * button; in free roam it starts on a random path with the clock already running. Callers report
 * hurdle indexes to CheckMissionStat, which checks them against the current level's expected
 * sequence and adds coins. A result slides a message across and back with iTween, then calls
 * MissionComplete or MissionFailed by name, which lead to the game over dialog and ResetAirCraft.
 * State shared across scenes lives in static GameConstants fields and in PlayerPrefs keys for
 * coins, unlocked levels and the rating prompt counter.
 */
using UnityEngine;
using System;

/// <summary>
/// Air craft handler - handles Core Aircraft Functionality To Scene
/// </summary>
public class AirCraftHandler : MonoBehaviour {
	
	/// <summary>
	/// Start replaces the Inspector values of this field and of Steering, ScrollerBg,
	/// TransparentBackground, GamePauseDialog, GameOverDialog, CameraButton and GameOverCamera with
	/// scene lookups by name. Only sound, PauseButton, MUI_Panel, PoliceHanging, the arrays and the
	/// clip take their values from the Inspector.
	/// </summary>
	public GameObject joyStickController; 	
	public GameObject Steering; 
	public GameObject sound; 
	public GameObject GamePauseDialog; 
	public GameObject GameOverDialog; 
	public GameObject PauseButton; 
	public GameObject CameraButton; 
	public GameObject ScrollerBg;
	public GameObject TransparentBackground;
	public GameObject GameOverCamera;
	/// <summary>
	/// For each level, the ordered hurdle indexes that must be passed. Start builds it only for
	/// modes other than free roam.
	/// </summary>
	private MissionLevels[] missionArray;
	public Material[] materialArray; 
	
	/// <summary>
	/// Indexed by GameConstants.levelNo. In each entry, child 0 holds the hurdles and child 1 the
	/// objective, as MoveToNextLevel reads them.
	/// </summary>
	public Transform[] levelsArray;
	
	/// <summary>
	/// Position in the current level's levelValues that the next positive hurdle index must match.
	/// It is set back to 0 by the Fly button and by ResetAirCraft.
	/// </summary>
	private int missionIndex;
	/// <summary>
	/// Coins earned in this attempt. They are added to GameConstants.totalCoins only when a level
	/// completes.
	/// </summary>
	private int currentCoins;
	private AudioSource RingpassAudioSource;
	public AudioClip RingpassAudioClip;
	private GameObject ratingDialog;
	private DialogButton button_likeit, button_notnow,removeAdsButton;
	private Camera OuterCamera;
	private  Camera InsideCamera; 
	private  Camera CrashCamera; 
	/// <summary>
	/// Toggled by the camera button; true turns InsideCamera on.
	/// </summary>
	private bool camSwitchFlag=false;
	private SteerableNosewheel frontWheel;
	/// <summary>
	/// Start and reset poses. Mission levels use the entry at levelNo and free roam picks one at
	/// random, so Start's pick from 0 to 9 needs at least ten entries.
	/// </summary>
	public Transform[] paths;
	
	private DialogButton FlyButton;
	//Stats
	private GameObject  selectedObjective;
	private GameObject  selectedObjectiveHurdles;
	private GameObject RadarController;
	private Sensor sensor;
	private GameObject policeSpotLight;
	private TextMesh Text_Over_Caption, Over_Text_Time, Text_TotalCoins, Text_Coins, Text_Time, MissionStatsDisplayMessage;
	private BBHelicopterScript heliScript;
	/// <summary>
	/// Resting place of the mission message. ResetAirCraft restores it because each show and hide
	/// pair moves the message 18.6 units left.
	/// </summary>
	private Vector3 MissionStatsDisplayMessageOldPosition;
	/// <summary>
	/// Countdown clock: mm minutes plus ss seconds, counted against the timer's elapsed seconds in
	/// CalculateTime.
	/// </summary>
	private int ss;
	private int mm;
	private int seconds;
	private Timer gameTimer;	
	public GameObject MUI_Panel;
	public GameObject PoliceHanging;
	private GameObject PoliceCar, AttackAction, PoliceMan;
	/// <summary>
	/// While true, Update keeps the game over camera aimed at PoliceMan; AdjustGOCameraAtBank
	/// clears it.
	/// </summary>
	private bool isHanging;
	
	private void Start () {
		// Time scale is static and pausing sets it to 0, so each scene start sets it back to 1.
		Time.timeScale = 1;
		GameConstants.Reset();
		GameConstants.totalCoins = PlayerPrefs.GetInt ("totalcoins");
		resetValues ();
		
		// Places the AttackAction group at the marker for the level. Markers are numbered from 1,
		// so level 0 uses AAMPosition1.
		AttackAction = GameObject.Find ("AttackAction");
		AttackAction.transform.position = (GameObject.Find ("AAMPosition"+(GameConstants.levelNo+1)).transform.position);
		AttackAction.transform.eulerAngles = GameObject.Find ("AAMPosition"+(GameConstants.levelNo+1)).transform.eulerAngles;
		print ("GameConstants.levelNo = = ==  =%d"+GameConstants.levelNo);
		// The clock starts at 4:28 on level 0 and at 4:00 on every other level; the two later
		// branches set the same values.
		if(GameConstants.levelNo == 0)
		{
			mm =4;
			ss = 28;
		}else if (GameConstants.levelNo > 0 && GameConstants.levelNo < 5)
		{
			mm = 4;
			ss = 0;
		}else {
			 mm=4;
			  ss=0;
		}
		// Create Timer From Timer Prefab.
		gameTimer =  CreateTimer( 4 );
		
		sensor = GameObject.Find ("Sensor").GetComponent<Sensor>();
		heliScript = transform.GetComponent<BBHelicopterScript>();
		OuterCamera=GameObject.Find("SharedCameraFollow").GetComponent<Camera>();
		InsideCamera=GameObject.Find("InsideCamera").GetComponent<Camera>();
		Text_Time=GameObject.Find("Text_Time").GetComponent<TextMesh>();
		MissionStatsDisplayMessage=GameObject.Find("MissionStatsDisplayMessage").GetComponent<TextMesh>();
		// Saved before any tween has moved the message.
		MissionStatsDisplayMessageOldPosition =  MissionStatsDisplayMessage.transform.position;
		GamePauseDialog=GameObject.Find("GamePauseDialog");
		GameOverDialog=GameObject.Find("GameCompleteDialog");
		// Handel Game Pause Dialog Button Clicks ------------------
		if(GamePauseDialog !=null){
			GamePauseDialog.transform.FindChild("Pause_MenuButton").GetComponent<DialogButton>().TouchDown_Click_Event += MenuButton_OnClick;
			GamePauseDialog.transform.FindChild("Pause_ResumeButton").GetComponent<DialogButton>().TouchDown_Click_Event += ResumeButton_OnClick;
			GamePauseDialog.transform.FindChild("Pause_RestartButton").GetComponent<DialogButton>().TouchDown_Click_Event += RestartButton_OnClick;
			GamePauseDialog.SetActive(false);
		}
		// Handel Game Over Dialog Button Clicks ------------------
		if(GameOverDialog !=null){
			GameOverDialog.transform.FindChild("Over_MenuButton").GetComponent<DialogButton>().TouchDown_Click_Event += MenuButton_OnClick;
			GameOverDialog.transform.FindChild("Over_RestartButton").GetComponent<DialogButton>().TouchDown_Click_Event += RestartButton_OnClick;
			GameOverDialog.transform.FindChild("Over_NextButton").GetComponent<DialogButton>().TouchDown_Click_Event += GameOver_NextButton_OnClick;
			Text_TotalCoins=GameObject.Find("Over_Text_Total_Earning").GetComponent<TextMesh>();
			Text_Coins=GameObject.Find("Over_Text_Coins").GetComponent<TextMesh>();
			Over_Text_Time=GameObject.Find("Over_Text_Time").GetComponent<TextMesh>();
			Text_Over_Caption=GameObject.Find("Text_Caption").GetComponent<TextMesh>();
			GameOverDialog.SetActive(false);
		}
		// The rating dialog is wired and hidden the same way. FinalGameOver opens it later.
		ratingDialog = GameObject.Find("RatingDialog");
		
		if (ratingDialog != null) {
			GameObject.Find ("button_likeit").GetComponent<DialogButton> ().TouchDown_Click_Event += likeItButton_OnClickListener;
			GameObject.Find ("button_notnow").GetComponent<DialogButton> ().TouchDown_Click_Event += notNowButton_OnClickListener;
			ratingDialog.SetActive (false);
		}
		// The crash camera stays off until ShowMissionStatMessage runs after a crash.
		CrashCamera = GameObject.Find("CrashCamera").GetComponent<Camera>();
		CrashCamera.enabled = false;
		GameOverCamera = GameObject.Find("GameOverCamera");
		GameOverCamera.GetComponent<Camera>().enabled = false;
		// The game over camera starts at the level's numbered marker. levelCompletionAnimation
		// later moves it to the gangster marker.
		GameOverCamera.transform.position = GameObject.Find("GameOverCameraPosition"+(GameConstants.levelNo+1)).transform.position;
		GameOverCamera.transform.eulerAngles = GameObject.Find("GameOverCameraPosition"+(GameConstants.levelNo+1)).transform.eulerAngles;
		PauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += PauseButton_OnClick;
		ScrollerBg=GameObject.Find("ScrollerBg");
		TransparentBackground=GameObject.Find("transparent");
		TransparentBackground.SetActive(false);
		FlyButton=GameObject.Find("FlyButton").GetComponent<DialogButton>();
		FlyButton.TouchDown_Click_Event += FlyButton_OnClick;
		// The looping punch tween is attached while the button is active. The button is then
		// hidden until the mission branch below shows it.
		iTween.PunchPosition(FlyButton.gameObject,iTween.Hash("x", 0.5f, "time", 1, "delay", 0.4f, "looptype", "loop", "easetype", iTween.EaseType.easeOutQuad));
		FlyButton.gameObject.SetActive(false);
		joyStickController=GameObject.Find("JoyStick");
		Steering=GameObject.Find("Steering");
		RadarController=GameObject.Find("RadarCamera");
		if(RingpassAudioClip != null)
		{
			RingpassAudioSource = CreateAudioSource(RingpassAudioClip);
		}
		CameraButton=GameObject.Find("CameraButton");
		PauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += PauseButton_OnClick;
		CameraButton.GetComponent<DialogButton>().TouchDown_Click_Event += CameraButton_OnClick;

		// Any mode other than free roam builds the hurdle tables, hides the flight controls and
		// waits on the level's path for the Fly button.
		if(GameConstants.CurrentGameMode!=GameMode.FreeRoam){
			FlyButton.gameObject.SetActive(true);
			// Entries 0 to 9 are filled below, so totalLevels must be at least 10. Each value is a
			// hurdle index that must arrive in this order. For level 2, {2,2} means two type 2
			// hurdles in a row at 15 coins each, 30 in all.
			missionArray = new MissionLevels[GameConstants.totalLevels];
			for(int i=0; i<missionArray.Length; i++){
				missionArray[i] = new MissionLevels();
			}
			missionArray[0].levelValues = new int[]{0};
			missionArray[1].levelValues = new int[]{1,1,1};
			missionArray[2].levelValues = new int[]{2,2};
			missionArray[3].levelValues = new int[]{1,1,1,1};
			missionArray[4].levelValues = new int[]{2,2,2,2};
			missionArray[5].levelValues = new int[]{1,2,2,2,2,1};
			missionArray[6].levelValues = new int[]{1,2,3};
			missionArray[7].levelValues = new int[]{1,1,3,3,2,2};
			missionArray[8].levelValues = new int[]{3,3,3,3,3};
			missionArray[9].levelValues = new int[]{3,3,2,1,1};
			HideControls(false);
			MoveToNextLevel();
		}else{
			// Free roam: Range with ints excludes the upper bound, so this picks one of paths 0 to
			// 9. The clock runs at once and its display is hidden.
			int path = UnityEngine.Random.Range(0,10);
			transform.position=paths[path].position;
			transform.rotation=paths[path].rotation;
	
			gameTimer.StartTimer();
			Text_Time.gameObject.SetActive(false);
			Text_Time.transform.parent.gameObject.SetActive(false);
			
		}

	}
	
	private void resetValues()
	{
		// Caches the police spotlight, car and man when they exist and hides the spotlight and the
		// hanging police. Update turns the spotlight back on once the craft climbs above altitude
		// 10.
		if (GameObject.FindGameObjectWithTag("SpotLight"))
		{
			policeSpotLight = GameObject.FindGameObjectWithTag("SpotLight");
			policeSpotLight.SetActive(false);
		}
		if(GameObject.Find("PoliceCar"))
		{
			PoliceCar = GameObject.Find("PoliceCar");
		}
		
		if(GameObject.FindGameObjectWithTag("PoliceMan"))
		{
			PoliceMan = GameObject.FindGameObjectWithTag("PoliceMan");
		}
		
		if(PoliceHanging)
		{
			PoliceHanging.SetActive(false);
		}
		
	}

	private void GenerateGangster()
	{
		for(int i = 1; i<=4; i++)
		{
		}
	}
	// Adjust Crash Camera View
	public void AdjustCrashCamera(){
		// Starts at the main camera and aims at the craft. It then moves 10 up and 30 back along
		// its own axes and aims again, so the craft stays centred after the shift.
		if(CrashCamera != null){
			CrashCamera.transform.position = Camera.main.transform.position;
			CrashCamera.transform.LookAt(transform);    
			CrashCamera.transform.Translate(0,10,-30);
			CrashCamera.transform.LookAt(transform);    
		}
	}
	/// <summary>
	/// Steering input feeds both bank and h of the helicopter script; SetMovement feeds v.
	/// </summary>
	public void SetHeliRotation(float val){
		heliScript.bank=val;
		heliScript.h=val;
	}
	
	public void SetMovement(float val){
		heliScript.v=val;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isHanging)
		{
			GameOverCamera.transform.LookAt(PoliceMan.transform);
			
			print ("HangingMan");
		}
		
		// The clock only runs in Mission mode, before game over and while the pause button shows,
		// so it stops during pause and during the ending.
		if(!GameConstants.isGameOver && PauseButton.activeSelf && GameConstants.CurrentGameMode==GameMode.Mission ){
			CalculateTime();
			// Shows the minutes and the seconds left in the current minute, with no zero padding.
			Text_Time.text= mm+":"+(ss-seconds);
			// Fails the level once mm plus the seconds left reach zero or less. In a normal
			// countdown that means mm is 0 with no seconds left.
			if(mm+(ss - seconds) <= 0){
				GameConstants.isGameOver = true;
				ShowMissionStatMessage("Time's Up", "MissionFailed");
			}
		}
		
		if(policeSpotLight){
			// While the spotlight is still off and the craft is higher than 10, the spotlight
			// comes on and the police car is hidden.
			if(!policeSpotLight.activeSelf )
			{
				if(heliScript.altitude>10){
					policeSpotLight.SetActive(true);
					PoliceCar.SetActive(false);
				}
			}
		}
		
		// Back button on Android dismisses RatingDialog -------------------
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform==RuntimePlatform.Android 
		                    && ratingDialog!=null && ratingDialog.activeSelf){
			notNowButton_OnClickListener(ratingDialog);
		}
	}
	
	public void CalculateTime()
	{
		// Reads the elapsed whole seconds each frame. When ss minus the elapsed seconds is exactly
		// 0 and minutes remain, 60 seconds are borrowed from mm. Level 0 trace: at 4:28, after 28
		// s ss becomes 88 and mm 3, so the display reads 3:60, then 3:59 a second later. Levels
		// starting at ss 0 borrow on their first counted frame. At mm 0 nothing is borrowed, and
		// Update's check ends the level.
		seconds = gameTimer.GetElapsedTime();
		int totalSeconds = ss-seconds;
		
		if(totalSeconds == 0) {
			if(mm != 0) {
				ss+=60;
				mm--;
			} else {
				return;
			}
		}
	}
	
	
	/// <summary>
	/// Enables or Disables the Air Craft Displayed Controls
	/// </summary>
	/// <param name="hideThem">If set to <c>true</c> hide them.</param>
	public void HideControls(bool hideThem){
		// True shows every control and false hides them. The objective marker is only touched in
		// Mission mode while time runs, so a call made right after pausing leaves it as it was.
		if(selectedObjective!=null && GameConstants.CurrentGameMode==GameMode.Mission && Time.timeScale>0){
			selectedObjective.SetActive(hideThem);
		}
		MUI_Panel.SetActive(hideThem);
		joyStickController.SetActive(hideThem);
		Steering.SetActive(hideThem);
		RadarController.SetActive(hideThem);
		CameraButton.SetActive(hideThem);
		PauseButton.SetActive(hideThem);
		ScrollerBg.SetActive(hideThem);

	}
	
	// Load Next Level -------------------------
	public void MoveToNextLevel()
	{
		// Loads the level at GameConstants.levelNo without changing that number. The craft goes
		// onto the level's path and the level is shown. Child 1 is cached as the objective and
		// child 0 as the hurdle holder, and every hurdle is reactivated so ones used earlier come
		// back.
		transform.position = paths[GameConstants.levelNo].position;
		transform.rotation = paths[GameConstants.levelNo].rotation;
		levelsArray[GameConstants.levelNo].gameObject.SetActive(true);
		selectedObjective = levelsArray[GameConstants.levelNo].GetChild(1).gameObject;
		selectedObjectiveHurdles = levelsArray[GameConstants.levelNo].GetChild(0).gameObject;
		selectedObjective.SetActive(true);
		int count = selectedObjectiveHurdles.transform.childCount;
		for(int i=0; i<count; i++){
			selectedObjectiveHurdles.transform.GetChild(i).gameObject.SetActive(true);
		}
		sensor.ResetAdjustments();
	}
	
	public  void FlyButton_OnClick (GameObject sender)
	{
		// Starts the run: hides the banner, shows the flight controls, hides the objective marker
		// and starts the timer. missionIndex goes back to the first hurdle.
		sender.SetActive(false);
		AdNetwork.Instance.hideBanner();
		sound.audio.Play();
		missionIndex = 0;
		
		HideControls(true);
		FlyButton.gameObject.SetActive(false);
		selectedObjective.SetActive(false);
		// From here on, physics moves the craft; ResetAirCraft makes it kinematic again.
		rigidbody.isKinematic = false;
		
		gameTimer.StartTimer();
	}
	
	// Game Objective Check  -------------------------
	public void CheckMissionStat(int hurdleIndex)
	{
		// Ignored after game over and in free roam, where missionArray is not built.
		if(!GameConstants.isGameOver && GameConstants.CurrentGameMode!=GameMode.FreeRoam ){
			// A negative index scores if its absolute value appears anywhere in the level's list,
			// in any order, and moves missionIndex on. This branch plays no sound and does not
			// check for completion.
			if(hurdleIndex<0){
				for(int i=0; i<missionArray[GameConstants.levelNo].levelValues.Length; i++){
					if(missionArray[GameConstants.levelNo].levelValues[i]  == Mathf.Abs(hurdleIndex)){
						missionIndex++;
						CalculateScore(hurdleIndex);
						break;
					}	
				}
			}else if(missionArray[GameConstants.levelNo].levelValues[missionIndex] != hurdleIndex){
				if(hurdleIndex!=5 && hurdleIndex!=6 && hurdleIndex!=7 ){
				Debug.Log("Mission Failed ");
				ShowMissionStatMessage("Level Failed", "MissionFailed");
				}
				if(hurdleIndex==5){
					Debug.Log("Landing Completed But Failed ");
				}
				if(hurdleIndex==6){
					Debug.Log(" FLight Take Off");
				}
				if(hurdleIndex==7){
					Debug.Log(" Landing on Ship But Failed");
				}
			}else{
				// Match: ring sound, advance and score. Level 1 trace with {1,1,1}: three type 1
				// hurdles in order bring missionIndex to 3, the list length, which completes the
				// level with 30 coins.
				RingpassAudioSource.Play();
				missionIndex++;
			
				
				CalculateScore(hurdleIndex);
				
				if(missionIndex >= missionArray[GameConstants.levelNo].levelValues.Length){
					GameConstants.totalCoins += currentCoins;
					GameConstants.isGameOver = true;
					// While "unlocked" is 1, the stored unlock progress is left untouched; it never goes down.
					if(PlayerPrefs.GetInt("unlocked",0) !=1 && PlayerPrefs.GetInt("unlockedlevels",0) < GameConstants.levelNo + 1){
						PlayerPrefs.SetInt("unlockedlevels", (GameConstants.levelNo + 1));
					}
					// Coins are saved on every completion, whether or not a new level was
					// unlocked.
					PlayerPrefs.SetInt ("totalcoins", GameConstants.totalCoins);
					PlayerPrefs.Save();
					

					Debug.Log("Game Mission Completed ");
				
					// The MissionComplete callback runs after both message tweens, about 2.2
					// seconds later.
					ShowMissionStatMessage("Level Completed", "MissionComplete");
				}
			}
		}
	}
	// on CollisionZone
	void OnTriggerEnter(Collider collision) {
		
		
		
		// Entering a trigger named GansterRange or OverSpeedRange completes the level the same way
		// as the last hurdle does, including the unlock and the coin save.
		if(!GameConstants.isGameOver)
		{
			Debug.Log(collision.gameObject.name);
			if(collision.gameObject.name == "GansterRange" || collision.gameObject.name == "OverSpeedRange" ) 
			{
				GameConstants.totalCoins += currentCoins;
				GameConstants.isGameOver = true;
				if(PlayerPrefs.GetInt("unlocked",0) !=1 && PlayerPrefs.GetInt("unlockedlevels",0) < GameConstants.levelNo + 1){
					PlayerPrefs.SetInt("unlockedlevels", (GameConstants.levelNo + 1));
				}
				
				PlayerPrefs.SetInt ("totalcoins", GameConstants.totalCoins);
				PlayerPrefs.Save();
				

				Debug.Log("Game Mission Completed ");
				// Level 0 runs MissionComplete itself below, so its message calls nothing back.
				ShowMissionStatMessage("Level Completed", GameConstants.levelNo==0 ? "" : "MissionComplete");
				
				
				
				print ("collisionnnnnnn ...........");
				// Level 0 finishes at once: MissionComplete runs now and skips the ending
				// animation, and the game over dialog follows 1 second later.
				if(GameConstants.levelNo==0)
				{
					Invoke("FinalGameOver", 1f);
					MissionComplete();
				}
				else
				{
					// Other levels get MissionComplete from the message callback. These lines run
					// after ShowMissionStatMessage has filled the coin texts, so 500 replaces
					// them. Setting trigger stops the next CalculateGameOverCredentials call from
					// writing over them.
					GameConstants.trigger = true;
					Text_TotalCoins.text = "500";
					Text_Coins.text = "500";
				}
			} 
			
		}
	}
	
	public void CalculateScore(int index)
	{
		// The sign is ignored, so -2 pays the same as 2. Type 1 pays 10, type 2 pays 15, types 3
		// and 5 pay 20 and type 7 pays 25; other types such as 4 and 6 pay nothing.
		switch(Mathf.Abs(index))
		{
		case 1:
			currentCoins+=10;
			break;
		case 2:
			currentCoins+=15;
			break;
		case 3:
			currentCoins+=20;
			break;
		case 5:
			currentCoins+=20;
			break;
		case 7:
			currentCoins+=25;
			break;
			
		}
	}
	
	// Camera Buton Click Event ---------
	public void CameraButton_OnClick (GameObject sender)
	{
		sound.audio.Play();
		camSwitchFlag=!camSwitchFlag;
		InsideCamera.enabled=camSwitchFlag;
	}
	
	public void ResetAirCraft(){
		// Puts the craft back in its waiting state. The timer resets and the clock gets the same
		// start values as in Start. The message returns to its saved spot and the craft is placed
		// on the level's path.
		gameTimer.reset();
		if(GameConstants.levelNo==0)
		{
			mm =4;
			ss = 28;
		}else if (GameConstants.levelNo > 0 && GameConstants.levelNo < 5)
		{
			mm = 4;
			ss = 0;
		}else {
			mm=4;
			ss=0;
		}
		MissionStatsDisplayMessage.transform.position = MissionStatsDisplayMessageOldPosition;
		// Velocity is cleared only while the body is still dynamic, before it is made kinematic.
		if(!rigidbody.isKinematic){
			rigidbody.velocity=new Vector3(0,0,0);
		}
		rigidbody.isKinematic=true;
		
		// Every child MeshRenderer is switched back on, whatever turned any of them off.
		MeshRenderer[] renderers=gameObject.GetComponentsInChildren<MeshRenderer>();
		for(int i=0; i<renderers.Length;i++){
			renderers[i].enabled=true;
		}
		
		ScrollerBg.transform.GetChild(0).GetComponent<ScrollerDragScript>().Reset();
		heliScript.ResetHeli();
		heliScript.audio.Play();
		transform.position = paths[GameConstants.levelNo].position;
		transform.rotation = paths[GameConstants.levelNo].rotation;
		
		missionIndex = 0;
		
	}
	
	/// <summary>
	/// Shows the mission stat message.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="callbackMethodName">Callback method name.</param>
	public  void ShowMissionStatMessage(string message, string callbackMethodName){
		Debug.Log("Showing Mission Stats : "+message + "    "+ callbackMethodName);
		// When GameConstants.isCrashed is set, the crash camera takes over first. The end screen
		// texts are filled now, so they show the elapsed time at the moment of the result.
		if(GameConstants.isCrashed){
			CrashCamera.enabled = true;
			AdjustCrashCamera();
		}
		CalculateGameOverCredentials();
		
		// First leg: 9.3 units left over 1 second. iTween then calls HideMissionStatMessage on
		// this object and hands on the callback name.
		iTween.MoveBy(MissionStatsDisplayMessage.gameObject, 
		              iTween.Hash("x", -9.3f,
		                          "time", 1, 
		                          "easetype", iTween.EaseType.easeOutBack,
		                          "oncomplete", "HideMissionStatMessage", 
		                          "oncompletetarget", gameObject,
		                          "oncompleteparams", callbackMethodName));
	}
	
	/// <summary>
	/// Hides the mission stat message.
	/// </summary>
	/// <param name="callbackMethodName">Callback method name.</param>
	public void HideMissionStatMessage(string callbackMethodName){
		// Second leg: 9.3 more units left over 1.2 seconds. iTween then calls the method named by
		// callbackMethodName on this object.
		iTween.MoveBy(MissionStatsDisplayMessage.gameObject, 
		              iTween.Hash("x", -9.3f,
		                          "time", 1.2f, 
		                          "delay", 0, 
		                          "easetype", iTween.EaseType.easeOutBack,
		                          "oncomplete", callbackMethodName, 
		                          "oncompletetarget", gameObject));
	}
	/// <summary>
	/// Call after successfull completation of landing
	/// </summary>
	public void MissionComplete()
	{
		
		// Shows a banner and sends an ad network request before switching the crash camera off.
		Debug.Log("Mission Completed Called ");
		AdNetwork.Instance.showBanner();
		AdNetwork.Instance.requestChartboost();


		if(CrashCamera != null){
			CrashCamera.enabled = false;
		}
		
		// Only levels after 0 play the ending sequence. Level 0's dialog comes from the Invoke in
		// OnTriggerEnter.
		if(GameConstants.levelNo!=0){
			levelCompletionAnimation();
		}
		
		// Hides the whole level object, which is the objective's parent.
		selectedObjective.transform.parent.gameObject.SetActive(false);
		FlyButton.gameObject.SetActive(false);
		
		// Marks the game over and clears the crash flag. FinalGameOver clears the game over flag
		// again later.
		GameConstants.isGameOver = true;
		GameConstants.isCrashed = false;
		Text_Over_Caption.text = "Level Complete";
		HideControls(false);
	}

	private void levelCompletionAnimation()
	{
		// Ending sequence timing. At once, the game over camera moves to the GangsterPosition
		// marker over 1 s and turns to its angles over 2.5 s. The craft is placed at the drop
		// marker and the police jump animation plays at 0.6 speed. At 1 s the police car restarts,
		// at 1.5 s the gangsters raise their hands, and at 6 s FinalGameOver shows the dialog.
		if(GameOverCamera!=null){
			GameOverCamera.GetComponent<Camera>().enabled=true;

			GameObject gameOverCameraDestinationObj = GameObject.Find("GangsterPosition"+(GameConstants.levelNo+1));
			iTween.MoveTo(GameOverCamera, iTween.Hash("position", gameOverCameraDestinationObj.transform.localPosition,"time",1.0f,"easetype", iTween.EaseType.linear));

			iTween.RotateTo(GameOverCamera,iTween.Hash("rotation", gameOverCameraDestinationObj.transform.eulerAngles,"time",2.5f,"easetype", iTween.EaseType.linear));
			
		}
		AdjustGOCameraAtPolice();
		
		if(PoliceHanging)
		{
			
			PoliceHanging.SetActive(true);
			PoliceHanging.animation.Play("PoliceJumpAnimation");
			PoliceHanging.animation["PoliceJumpAnimation"].speed = 0.6f;
			
		}
		
		Invoke ("FinalGameOver", 6f);
		
	}
	
	private void AdjustGOCameraAtPolice()
	{
		// Moves the craft to the level's HeliDroppingPosition marker and freezes it as kinematic,
		// then schedules AdjustGOCameraAtBank for 1 second later.
		GameObject gameOverCameraDestinationObj = GameObject.Find("HeliDroppingPosition"+(GameConstants.levelNo+1));
		
		transform.position = gameOverCameraDestinationObj.transform.position;
		transform.eulerAngles = gameOverCameraDestinationObj.transform.eulerAngles;
		
		gameObject.rigidbody.isKinematic =true;
		
		Invoke ("AdjustGOCameraAtBank",1);
	}
	
	private void AdjustGOCameraAtBank()
	{
		isHanging = false;
		// The police car restarts its path only when both it and the crash camera exist.
		if(CrashCamera!=null && PoliceCar){
			
			PoliceCar.GetComponent<hoMove>().Reset();
			PoliceCar.SetActive(true);
			PoliceCar.GetComponent<hoMove>().StartMove();
		}
		
		Invoke("GangsterHandsUpAnim", 0.5f);
		
	}
	
	void GangsterHandsUpAnim()
	{
			// Each object tagged Gangster stops its animation and its hoMove coroutines, then gets
			// StopAllAnimationAndHandsUp.
			GameObject[] gangsters = GameObject.FindGameObjectsWithTag("Gangster");
		
		for(int i=0;i<gangsters.Length;i++)
		{
		
			gangsters[i].animation.Stop();
			gangsters[i].GetComponent<hoMove>().StopAllCoroutines();
			gangsters[i].GetComponent<hoMove>().StopAllAnimationAndHandsUp(gangsters[i]);
		
		}

	}

	
	private void FinalGameOver()
	{
		if(GameOverCamera!=null){
			GameOverCamera.GetComponent<Camera>().enabled=false;
		}
		
		// rateus counts finished levels. When it reaches 2, the rating dialog opens with the end
		// dialog buttons disabled until the player answers, and the count restarts at 0.
		PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0)+1);
		
		if(PlayerPrefs.GetInt("rateus", 0) == 2 && PlayerPrefs.GetInt("rateus",0)!=-1){
			EnableButtons(false);
			ratingDialog.SetActive(true);
			PlayerPrefs.SetInt("rateus", 0);
		}
				
		// Next is offered only when a later level exists.
		if(GameConstants.levelNo < GameConstants.totalLevels-1)
			GameOverDialog.transform.FindChild("Over_NextButton").gameObject.SetActive(true);
		else
			GameOverDialog.transform.FindChild("Over_NextButton").gameObject.SetActive(false);
		
		GameOverDialog.SetActive(true);
		// The craft is reset behind the dialog. isGameOver is cleared so that Update and
		// OnTriggerEnter work again for the next attempt.
		ResetAirCraft ();
		GameConstants.isGameOver=false; 
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Call after unsuccessfull completation of landing, object colision
	/// </summary>
	public void MissionFailed()
	{
		// Check for Ads
		AdNetwork.Instance.showBanner();
		AdNetwork.Instance.requestChartboost();

		// Failure path, reached by name from the message tween. It hides the controls and shows
		// the dialog with Next hidden, so the player can only restart or leave.
		Debug.Log("Mission Failed ");
		
		GameConstants.isGameOver = true;
		HideControls(false);
		
		if(CrashCamera != null){
			CrashCamera.enabled = false;
		}
		
		Text_Over_Caption.text = "Level Failed";
		
		GameOverDialog.SetActive(true);
		GameOverDialog.transform.FindChild("Over_NextButton").gameObject.SetActive(false);
		
		// Drag is set to 0.01 here; ResetAirCraft leaves it unchanged.
		rigidbody.drag=0.01f;
		
		
		
		if(GameConstants.CurrentGameMode!=GameMode.FreeRoam){
			selectedObjective.SetActive(false);
			FlyButton.gameObject.SetActive(false);
		}
		ResetAirCraft();
	}
	/// <summary>
	/// Calculates the game over credentials.
	/// </summary>
	public void CalculateGameOverCredentials(){
		// Formats the elapsed seconds as minutes:seconds with no padding; for example 125 gives
		// 2:5. Nothing changes while the timer reads 0 or less. Coin texts are written only when
		// trigger is false, and trigger is cleared on the same call, so a set trigger protects the
		// texts for one call.
		int timeValue = gameTimer.GetElapsedTime();
		if(timeValue > 0){
			Over_Text_Time.text = (timeValue/60) + ":" + (timeValue%60);
			if(GameConstants.trigger == false){
				Text_TotalCoins.text =  GameConstants.totalCoins + "";
				Text_Coins.text = currentCoins + "";
			}
		GameConstants.trigger  =  false;
		}
	}
	
	public void likeItButton_OnClickListener(GameObject sender) {
		// Stores -1 in rateus and opens the store page for the platform. It then re-enables the
		// end dialog buttons and logs an analytics event on mobile.
		sound.audio.Play();
		PlayerPrefs.SetInt("rateus", -1);
		PlayerPrefs.Save();
		ratingDialog.SetActive(false);
		if(Application.platform==RuntimePlatform.Android){
			Application.OpenURL ("https://play.google.com/store/apps/details?id="+GameUtils.PACKAGE_NAME+"&hl=en");
		}else if(Application.platform==RuntimePlatform.IPhonePlayer){
			Application.OpenURL(AdNetworkID_IOS.APP_STORE_URL);
		}
		EnableButtons(true);
		
		if(Application.platform==RuntimePlatform.Android 
		   || Application.platform==RuntimePlatform.IPhonePlayer){
		FlurryAgent.Instance.logEvent ("Like It Button Click");
		}
	}
	
	public void notNowButton_OnClickListener(GameObject sender) {
		// Closes the dialog and restarts the rateus count at 0, so the prompt returns after two
		// more finished levels.
		sound.audio.Play();
		ratingDialog.SetActive(false);
		EnableButtons(true);
		PlayerPrefs.SetInt("rateus", 0);
		PlayerPrefs.Save();
		
		if(Application.platform==RuntimePlatform.Android 
		   || Application.platform==RuntimePlatform.IPhonePlayer){
		FlurryAgent.Instance.logEvent ("Not Now Button Click");
		}
	}
	
	public void EnableButtons(bool val) {
		// Only Next is checked for null; the menu and restart buttons must exist under the dialog.
		GameOverDialog.transform.FindChild("Over_MenuButton").GetComponent<DialogButton>().SetActive(val);
		GameOverDialog.transform.FindChild("Over_RestartButton").GetComponent<DialogButton>().SetActive(val);
		if(GameOverDialog.transform.FindChild("Over_NextButton")!=null){
			GameOverDialog.transform.FindChild("Over_NextButton").GetComponent<DialogButton>().SetActive(val);
		}
	}
			

	// Pause Button Click Event ------------------
	public  void PauseButton_OnClick(GameObject sender)
	{
		// Opens the pause dialog over a transparent backing and freezes time before hiding the
		// controls, so HideControls leaves the objective marker as it was.
		sound.audio.Play();
		GamePauseDialog.SetActive(true);
		PauseButton.SetActive(false);
		TransparentBackground.SetActive(true);
		Time.timeScale=0;
		HideControls(false);
	}
	// Resume Button Click Event ------------------
	public  void ResumeButton_OnClick(GameObject sender)
	{
		// The controls come back before time restarts, so HideControls again skips the objective
		// marker.
		sound.audio.Play();
		PauseButton.SetActive(true);
		GamePauseDialog.SetActive(false);
		TransparentBackground.SetActive(false);
		HideControls(true);
		Time.timeScale=1;
	}
	// Menu Button Click Event ------------------
	public  void MenuButton_OnClick(GameObject sender)
	{
		// Resets some GameConstants flags, setting overSpeed to true, before loading the MainMenu
		// scene.
		sound.audio.Play();	
		GameConstants.laser = false;
		GameConstants.count = 0;
		GameConstants.animationComplete = false;
		GameConstants.overSpeed = true;
		Application.LoadLevel("MainMenu");
	}
	
	private void UpdateGame()
	{
		// Prepares the scene for the new levelNo without reloading it. It re-caches the police
		// objects and restarts every Gangster from the start of its path. AttackAction and the
		// game over camera move to the new level's markers.
		resetValues();
						GameObject[] gangsters = GameObject.FindGameObjectsWithTag("Gangster");
		
		for(int i=0;i<gangsters.Length;i++)
		{
			gangsters[i].GetComponent<hoMove>().Reset();
			gangsters[i].GetComponent<hoMove>().StartMove();
		
		}
		AttackAction.transform.position = (GameObject.Find ("AAMPosition"+(GameConstants.levelNo+1)).transform.position);
		AttackAction.transform.eulerAngles = GameObject.Find ("AAMPosition"+(GameConstants.levelNo+1)).transform.eulerAngles;
		
		GameOverCamera.transform.position = GameObject.Find("GameOverCameraPosition"+(GameConstants.levelNo+1)).transform.position;
		GameOverCamera.transform.eulerAngles = GameObject.Find("GameOverCameraPosition"+(GameConstants.levelNo+1)).transform.eulerAngles;

	}
	
	// Game Over Dialog's Next Button CLick Event ---------
	public  void GameOver_NextButton_OnClick (GameObject sender)
	{
		if(GameConstants.isAdsEnabled ){
			Debug.Log("### Ads    Loaded AdNetworks");
			if(GameConstants.isAdsEnabled ){
				Debug.Log("game over sanerio");
			}
		}
		
		Time.timeScale=1;
		GameConstants.Reset();
		gameTimer.reset();
		// levelNo only advances below the last level, so Next on the last level replays it.
		if(GameConstants.levelNo<GameConstants.totalLevels-1)
		GameConstants.levelNo++;

		// Leaving level 0 reloads the Game scene. LoadLevel takes effect after this frame, so the
		// steps below still run on the current scene.
		if(GameConstants.levelNo-1==0)
		{
			Application.LoadLevel("Game");
		}
		UpdateGame();
		
		// Coins restart for the new level. The sensor, Fly button, dialog, controls, level objects
		// and damage state are reset so the player waits on the new path.
		currentCoins = 0;
		GameObject.Find ("Sensor").GetComponent<Sensor> ().Reset ();
		FlyButton.gameObject.SetActive(true);
		GameOverDialog.SetActive(false);
		HideControls(false);
		MoveToNextLevel();
		
		GetComponent<BBHeliDamageControl>().Reset();
		
	}
	
	// GameOver and Game Pause Dialog Restart Button Click Event ---------
	public  void RestartButton_OnClick (GameObject sender)
	{
		// Reloads the Game scene. Since the load happens after this frame, the code below also
		// resets the current scene's objects.
		Debug.Log("GameConstants.levelNo"+GameConstants.levelNo);
		sound.audio.Play();
		GameConstants.laser = false;
		GameConstants.count = 0;
		GameConstants.animationComplete = false;
		GameConstants.overSpeed = true;
		Application.LoadLevel("Game");
		Time.timeScale=1;
		
		GameConstants.Reset();
		GameObject.Find ("Sensor").GetComponent<Sensor> ().Reset ();
		PauseButton.SetActive(true);
		ScrollerBg.SetActive(true);
		GameOverDialog.SetActive(false);
		GamePauseDialog.SetActive(false);
		TransparentBackground.SetActive(false);
		
		if(GameConstants.isAdsEnabled ){
			Debug.Log("game over sanerio");
		}
		
		gameTimer.reset();
		currentCoins = 0;
		// Mission modes return to waiting for the Fly button. Free roam starts flying at once from
		// one of paths 0 to 6.
		if(GameConstants.CurrentGameMode!=GameMode.FreeRoam){
			ResetAirCraft();
			FlyButton.gameObject.SetActive(true);
			HideControls(false);	
			MoveToNextLevel();

		}else{
			ResetAirCraft();
			joyStickController.SetActive(true);
			rigidbody.isKinematic=false;
			gameTimer.StartTimer();
			HideControls(true);
			int path = UnityEngine.Random.Range(0,7);
			transform.position = paths[path].position;
			transform.rotation = paths[path].rotation;
		}
		GetComponent<BBHeliDamageControl>().Reset();
		if(GameConstants.levelNo==0)
		{
			Application.LoadLevel("Game");
		}
	}
	
	// Check For Touch Position
	private bool isInBounds(Rect rect , Vector2 position){
		// Touch positions count y from the bottom of the screen while this Rect counts from the
		// top, so y is flipped before the test.
		Vector2 inputPosition = new Vector2(position.x, Screen.height - position.y);
		return rect.Contains(inputPosition);
	}
	
	
	// Create AudioSource Runtime
	public AudioSource CreateAudioSource(AudioClip clip)
	{
		// The source is added to this GameObject. It does not play on awake or loop, uses linear
		// rolloff and is stopped, ready for CheckMissionStat to play on each correct hurdle.
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip=clip;
		source.playOnAwake=false;
		
		source.loop=false;
		source.rolloffMode=AudioRolloffMode.Linear;
		source.Stop();
		return source;
	}
	// Create Timer Runtime
	private Timer CreateTimer(int delay)
	{
		// Clones the scene object named Timer at the origin, so that object must exist and carry a
		// Timer component. The delay is passed on as the timer's duration.
		GameObject timerObject = (GameObject)Instantiate(GameObject.Find ("Timer"), Vector3.zero , Quaternion.identity );		
		Timer timer=(Timer)timerObject.GetComponent("Timer");
		timer.SetTimeDuration(delay);
		return timer;
	}
}
