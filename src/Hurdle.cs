/*
 * When isFreeValue is set, Start forces tag negative: 5 becomes -5.
 */
using UnityEngine;

public class Hurdle : MonoBehaviour {
	public int tag;
	public bool isFreeValue = false;
	// Use this for initialization
	void Start () {
if(isFreeValue) {
            this.tag = Mathf.Abs(this.tag) * -1;
        }
	}
}
