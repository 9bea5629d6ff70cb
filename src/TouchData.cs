/*
 * Per-touch state: screen positions, movement, phase and finger id, left at -1 for mouse input.
 */
using UnityEngine;

public class TouchData {
	public Vector2 beganPos = Vector2.zero;
	
	public Vector2 endedPos = Vector2.zero;

	public Vector2 pos = Vector2.zero;
	
	public TouchPhase phase = TouchPhase.Canceled;
	
	public Vector2 delta = Vector2.zero;
	
	public int id = -1;
}
