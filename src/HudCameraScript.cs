/*
 * Caches references at Start: the camera on the object named "Hud Camera", the runtime platform as
 * an int, normal and pressed brake sprites loaded from Resources, and the brake button's
 * SpriteRenderer. PlaneModel is then overwritten with the object tagged Player, which replaces any
 * Inspector value.
 */
using UnityEngine;

public class HudCameraScript : MonoBehaviour {
	
	public GameObject breakButton;
	private WheelBrake wheelBrakeBackLeftObject;
	private WheelBrake wheelBrakeBackRightObject;
	public GameObject wheelColliderBackLeft;
	public GameObject wheelColliderBackRight;
	public GameObject cameraObject;
	private Camera cam;
	private RaycastHit hit;
	private Ray myRay;
	private Ray ray;
	private Touch touch;
	private int Platform;
	private Sprite brakeNormalSprite;
	private Sprite brakePressedSprite;
	private SpriteRenderer brakeButtonRenderer;
	public GameObject PlaneModel;
	private bool applyBrake;
	// Use this for initialization
	void Start () {
		cam = GameObject.Find ("Hud Camera").GetComponent<Camera>();
		Platform = (int)Application.platform;
		this.brakeNormalSprite = (Sprite)Resources.Load("2D/GamePlay/Break", typeof(Sprite));
		this.brakePressedSprite = (Sprite)Resources.Load("2D/GamePlay/Break1", typeof(Sprite));
		this.brakeButtonRenderer = breakButton.GetComponent<SpriteRenderer>();
		PlaneModel = GameObject.FindGameObjectWithTag("Player");
	}
}
