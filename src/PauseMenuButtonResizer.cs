/*
 * On screens narrower than 0.6 width per height, shrinks the object to 85% scale.
 */
using UnityEngine;

public class PauseMenuButtonResizer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		float rectAspect = (float)Screen.width/(float)Screen.height;
		
		if(rectAspect < 0.6f) {
			transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
		}
	}	
}
