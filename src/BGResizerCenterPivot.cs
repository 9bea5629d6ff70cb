/*
 * At start, on screens wider than 0.6 width per height, stretches the object to the main camera's
 * visible world width, keeps its x:y scale ratio, and offsets it by minus half its new size.
 */
using UnityEngine;

public class BGResizerCenterPivot : MonoBehaviour {
	
	// Use this for initialization
	void Start () {	
		
		float rectAspect = (float)Screen.width/(float)Screen.height;
		
		// A screen of 640 by 1136 (about 0.56) fails this test and keeps its authored scale and
		// position.
		if(rectAspect > 0.6f) {
			
			float ourAspect = transform.localScale.x / transform.localScale.y;
			float worldXMin = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x;
			float worldXMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
			float calculatedWidth = worldXMax - worldXMin;
			float calculatedHeight = calculatedWidth / ourAspect;
			transform.localScale = new Vector3(calculatedWidth, calculatedHeight, 1f);
			
			Vector3 newPos = new Vector3((-calculatedWidth/2f), (-calculatedHeight/2f), 0);
			transform.localPosition = newPos;
		}
	}	
}
