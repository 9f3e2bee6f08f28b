/*
 * Drives a horizontally draggable strip of level buttons. Start wires the button events, reads the
 * unlocked count from PlayerPrefs, adds a Level component to each child named Level1, Level2 and
 * so on, and puts a lock sprite on those past that count. Dragging moves the strip along x within
 * bounds and flags the gesture so that release does not select. On release, Update raycasts at the
 * pointer and either opens the locked dialog or moves the hover marker and stores
 * GameConstants.levelNo. A successful unlock purchase, or the "unlocked" flag seen at Start or
 * OnEnable, removes every lock.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {	
	private Vector3 startingPoint;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 scanPos;
	private Vector3 diff;
	private float oldPoint;
	private float dragIncrement;
	public Camera cam;
	private bool disableSelection;
	private Transform[] LevelsArray;
	
	public GameObject BackButton;
	public GameObject FlyButton;
	public GameObject unlockLevelsButton;
	public GameObject unlockNowButton;
	private GameObject HoverSprite;
	public GameObject LevelLength;
	public GameObject Prefab_LockedBg;
	private GameObject ButtonSoundObject;
	
	public GameObject LockedDialog;
	public GameObject LockedDialogOkButton;
	

	
	/// <summary>
	/// The default of 3 is replaced in Start by the stored "unlockedlevels" value, which defaults
	/// to 0.
	/// </summary>
	private int unlockedLevels = 3;
	

	void OnEnable()
	{
		Debug.Log("OnEnable()");
		// On first activation this runs before Start has added any Level components, which
		// CheckLevelStatus tolerates through its null check, so Start repeats the check
		// afterwards.
		CheckLevelStatus();
		
	}

	// Use this for initialization
	private SceneSwitcher sceneSwitcher;
	void Start () {
		if(GameConstants.isAdsEnabled)
		{
		}
			
			sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		
		ButtonSoundObject = GameObject.Find("ButtonSoundObject");
		// Clamps the strip's starting x into [-178, -100]; for example, -200 becomes -178.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -178, -100),transform.position.y,transform.position.z);
		// Until a level is tapped, the selection stays at index 0, the first level.
		GameConstants.levelNo = 0;
		BackButton.GetComponent<DialogButton>().TouchDown_Click_Event += BackButton_OnClick;
		
		FlyButton.GetComponent<DialogButton>().TouchDown_Click_Event += FlyButton_OnClick;
		
		unlockLevelsButton.GetComponent<DialogButton>().TouchDown_Click_Event += Unlocklevel_OnClick;
		unlockNowButton.GetComponent<DialogButton>().TouchDown_Click_Event += Unlocklevel_OnClick;
		
		HoverSprite = GameObject.Find("Hover");
		// The parent of the object named LevelLength replaces the Inspector value, and its first
		// child's x becomes the left drag limit in OnMouseDrag.
		LevelLength = GameObject.Find("LevelLength").transform.parent.gameObject;
		
		
		LockedDialog = GameObject.Find("LockedDialog");
		LockedDialogOkButton = GameObject.Find("LockedDialogOkButton");
		LockedDialogOkButton.GetComponent<DialogButton>().TouchDown_Click_Event += LockedDialogOkButton_OnClick;
		
		// The dialog is hidden only after the lookup, because GameObject.Find does not return
		// inactive objects.
		LockedDialog.SetActive(false);
		
		unlockedLevels = PlayerPrefs.GetInt("unlockedlevels", 0);
		
		for  (int i = 0; i < transform.childCount; i++)
		{
			// Children are probed by name from Level1 up to Level{childCount}, and missing names
			// are skipped.
			Transform levelTransform = transform.FindChild("Level" + (i+1));
			if(levelTransform != null)
			{
				Level myLevel = levelTransform.gameObject.AddComponent<Level>();
				// Tags are zero-based, so Level1 gets 0. With a stored count of 0, only Level1 is
				// unlocked; with 2, Level1 to Level3 are unlocked.
				myLevel.tag = i;
				if(i > unlockedLevels)
				{
					GameObject lockedSprite = (GameObject)Instantiate(Prefab_LockedBg,Vector3.zero,Quaternion.identity);
					lockedSprite.transform.parent = myLevel.transform;
					// The lock sprite is parented to the level and centred on it.
					lockedSprite.transform.localPosition = new Vector3(0,0,0);
					myLevel.isLocked = true;
				}
				else {
					myLevel.isLocked = false;
				}
			}
		}
		
		
		if(PlayerPrefs.GetInt("unlocked",0) == 1)
		{
			CheckLevelStatus();
		}
	}
	
	public void CheckLevelStatus()
	{
		// Acts only when "unlocked" is 1. It hides both unlock buttons, clears isLocked on each
		// Level found, and destroys every object tagged LockSprite.
		if(PlayerPrefs.GetInt("unlocked",0) == 1)
		{
			if(unlockNowButton != null)
			{
				unlockNowButton.SetActive(false);
			}
			if (unlockLevelsButton != null)
			{
				unlockLevelsButton.SetActive(false);
			}
			GameObject[] lockedSprites = GameObject.FindGameObjectsWithTag("LockSprite");
		for  (int i = 0; i < transform.childCount; i++)
		{
			Transform levelTransform = transform.FindChild("Level" + (i+1));
			if(levelTransform != null)
			{
				Level myLevel = levelTransform.gameObject.GetComponent<Level>();
				if(myLevel != null)
				{
					myLevel.isLocked = false;
				}
			}
		}
		for(int i =0 ; i < lockedSprites.Length ;i++)
		{
			Destroy(lockedSprites[i]);
		}
		}
	}

	public void LockedDialogOkButton_OnClick(GameObject sender) {
		
		LockedDialog.SetActive(false);
		
		// Re-enables the Fly and Back buttons that ShowLockedDialog disabled.
		FlyButton.GetComponent<DialogButton>().SetActive(true);
		BackButton.GetComponent<DialogButton>().SetActive(true);
		
		
	}
	
	public void ShowLockedDialog()
	{
		LockedDialog.SetActive(true);
		FlyButton.GetComponent<DialogButton>().SetActive(false);
		BackButton.GetComponent<DialogButton>().SetActive(false);
	}
	
	public void Unlocklevel_OnClick(GameObject sender)
	{
		// Hands the unlock product id and this object to the store.
		InAppStore.Purchase(AdNetworkID_IOS.UnlockId, gameObject);
	}
	
	public void FlyButton_OnClick(GameObject sender)
	{
		ButtonSoundObject.audio.Play();
		Application.LoadLevel("Game");
	}
	
	public void unlocklevels()
	{
		unlockedLevels = PlayerPrefs.GetInt("unlockedlevels", 0);
		
		for  (int i = 0; i < transform.childCount; i++)
		{
			Transform levelTransform = transform.FindChild("Level" + (i+1));
			if(levelTransform != null)
			{
				Level myLevel = levelTransform.gameObject.AddComponent<Level>();
				myLevel.tag = i;
				myLevel.isLocked = true;
				
			}
		}
		PlayerPrefs.SetInt("unlockedlevels",100);
	}
	
	/// <summary>
	/// For the unlock product, saves totalLevels and unlocked=1 so that later Start and
	/// CheckLevelStatus calls keep levels open, then clears the locks and closes the dialog. For
	/// the test product id, it disables ads instead.
	/// </summary>
	public void StoreSuccessfullPurchaseEventListener(string productId)
	{ 
		if(productId == AdNetworkID_IOS.UnlockId)
		{
			Debug.Log("StoreSuccessPurchaseEventListener " +  AdNetworkID_IOS.UnlockId);
			unlockLevelsButton.SetActive(false);
			unlockNowButton.SetActive(false);
			PlayerPrefs.SetInt("unlockedlevels",GameConstants.totalLevels);
			PlayerPrefs.SetInt("unlocked",1);
			PlayerPrefs.Save();
			
			GameObject[] lockedSprites = GameObject.FindGameObjectsWithTag("LockSprite");
			for  (int i = 0; i < transform.childCount; i++)
			{
				Transform levelTransform = transform.FindChild("Level" + (i+1));
				if(levelTransform != null)
				{
					Level myLevel = levelTransform.gameObject.GetComponent<Level>();
					myLevel.isLocked = false;
				}
			}
			for(int i =0 ; i < lockedSprites.Length ;i++)
			{
				Destroy(lockedSprites[i]);
			}
			// The sender argument is ignored by the handler.
			LockedDialogOkButton_OnClick(LockedDialog);
		}
		else if(productId == "android.test.purchased")
		{
			GameConstants.DisableAds();
			
					
			if(unlockLevelsButton != null)
			{
			unlockLevelsButton.SetActive(false);
			}
			Debug.Log("Consuming Test Purchase Successfull");
		}
		// Runs for any product id, including ones neither branch matched.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			FlurryAgent.Instance.logEvent("PURCHASED");
		}
	}
	
	public void BackButton_OnClick(GameObject sender){
		ButtonSoundObject.audio.Play();
		sceneSwitcher.LoadMainMenuScene(sceneSwitcher.GetLevelSelectionScene());
	}
	
	/// <summary>
	/// Stores the strip's screen depth, the world-space offset between strip and cursor, and the
	/// cursor x. Dragging uses these to keep the grab point under the cursor.
	/// </summary>
	void OnMouseDown() {
		if(LockedDialog.activeSelf)
		{
			return;
		}
		scanPos = transform.position;
		screenPoint = cam.WorldToScreenPoint(scanPos);
		offset = scanPos - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y ,screenPoint.z));
		oldPoint = Input.mousePosition.x;
		
	}
	
	void OnMouseDrag(){
		if(LockedDialog.activeSelf)
		{
			return;
		}
		Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y ,screenPoint.z);
		// A horizontal move of 1.3 pixels or more since the last sample marks the gesture as a
		// drag, which blocks selection on release.
		if(Mathf.Abs(Input.mousePosition.x - oldPoint) >= 1.3f){
			disableSelection = true;
		}
		
		Vector3 cursorPosition = cam.ScreenToWorldPoint(v) + offset;
		
		// x is clamped between LevelLength's first child and -100, while y and z are kept.
		transform.position = new Vector3(Mathf.Clamp(cursorPosition.x, LevelLength.transform.GetChild(0).transform.position.x, -100),transform.position.y,transform.position.z);
		
		// Re-basing offset and oldPoint every drag frame makes the 1.3-pixel test measure
		// per-frame movement rather than total travel.
		OnMouseDown ();
	}
	private RaycastHit[] hits;
	// Update is called once per frame
void Update () {
		if(Input.GetMouseButtonUp(0) && !LockedDialog.activeSelf)
		{
			// The strip's own collider is turned off during the raycast so that it is not among
			// the hits, then it is turned back on.
			transform.GetComponent<BoxCollider>().enabled = false;
			OnMouseUpEvent();
			transform.GetComponent<BoxCollider>().enabled = true;
		}

	}
	
	void OnMouseUpEvent() {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		oldPoint = Input.mousePosition.x;

		hits = Physics.RaycastAll(ray);
		
		foreach(RaycastHit hit in hits){
			// Every hit tagged Level is processed, so if several overlap, the last unlocked one
			// decides levelNo.
			if(hit.collider != null && hit.collider.tag == "Level" && !disableSelection){
				ButtonSoundObject.audio.Play();
				if(hit.collider.GetComponent<Level>().isLocked)
				{
					
					ShowLockedDialog();
				}
				else
				{
				
				HoverSprite.transform.parent = hit.collider.transform;
				HoverSprite.transform.localPosition = new Vector3(0,0,0);
				GameConstants.levelNo = hit.collider.GetComponent<Level>().tag;
					
				}
			}
		}
		// Cleared after each release so that the next tap can select again.
		disableSelection = false;
	}
}
