using UnityEngine;

/// <summary>
/// The touch button of every screen. A touch fires TouchDown_Click_Event with the button's
/// GameObject while SetActive(true) lets it.
/// </summary>
public class DialogButton : MonoBehaviour {
	public delegate void TouchDownClickHandler(GameObject sender);
	public event TouchDownClickHandler TouchDown_Click_Event;
	public int Tagging;
	public Sprite normalSprite;
	public Sprite selectedSprite;
	private bool isActive = true;

	public void SetActive(bool value) {
		isActive = value;
	}

	public void Normal() {
		GetComponent<SpriteRenderer>().sprite = normalSprite;
	}

	public void Selected() {
		GetComponent<SpriteRenderer>().sprite = selectedSprite;
	}

	void OnMouseDown() {
		if (isActive && TouchDown_Click_Event != null) {
			TouchDown_Click_Event(gameObject);
		}
	}
}
