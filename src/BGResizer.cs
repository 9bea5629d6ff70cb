/*
 * At start, stretches the object to the main camera's visible world width, keeps its x:y scale
 * ratio, and shifts it left by half the new width.
 */
using UnityEngine;

public class BGResizer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		float ourAspect = transform.localScale.x / transform.localScale.y;
		float worldXMin = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x;
		float worldXMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
		float calculatedWidth = worldXMax - worldXMin;
		// The height follows the old ratio, so a 2 by 1 scale in a view 10 units wide becomes 10
		// by 5, placed at x -5.
		float calculatedHeight = calculatedWidth / ourAspect;
		transform.localScale = new Vector3(calculatedWidth, calculatedHeight, 1f);
		
		Vector3 newPos = new Vector3((-calculatedWidth/2f), 0,0);
		transform.localPosition = newPos;
	}	
}
