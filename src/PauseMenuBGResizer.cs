/*
 * At start, stretches the object to the main camera's visible world width, keeps its x:y scale
 * ratio, then moves it left by half its width and down by its full height.
 */
using UnityEngine;

public class PauseMenuBGResizer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		float ourAspect = transform.localScale.x / transform.localScale.y;
		float worldXMin = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x;
		float worldXMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
		float calculatedWidth = worldXMax - worldXMin;
		float calculatedHeight = calculatedWidth / ourAspect;
		transform.localScale = new Vector3(calculatedWidth, calculatedHeight, 1f);
		Vector3 newPos = new Vector3((-calculatedWidth/2f), -calculatedHeight, 0);
		transform.localPosition = newPos;
	}	
}
