/*
 * Runs one persistent component that each frame turns device touches, or the left mouse button
 * when there are none, into TouchData entries and hands them to a stack of TCLayer objects. Static
 * methods add and remove layers; the last layer added is the top one and receives every
 * registration. Update dispatches each touch to the top layer and then to persistent layers
 * beneath it, and while two or more touches are held it also drives pinch zoom. AddLayer creates
 * the component on first use through Init.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {
	
	public static TouchController instance;
	public static GameObject tcobj;
	/// <summary>
	/// Holds the previous frame's touches, which MergeTouchData reads to carry beganPos forward.
	/// </summary>
	public static TouchData[] touchData = new TouchData[0];
	public static TCLayer[] layers = new TCLayer[0];
	/// <summary>
	/// True while the mouse stands in for a touch, from a press until the frame after its release.
	/// </summary>
	static bool touchBegan = false;
	
	public static TouchController Init() {
		// Unity objects test as false once destroyed, so a destroyed controller is created again
		// here.
		if(!instance) {
			tcobj = new GameObject("TouchController");
			instance = tcobj.AddComponent<TouchController>();
			return instance;
		}
		else {
			return instance;
		}
	}
	
	public static void AddLayer(GameObject layerController, int layernum, Camera uiCamera, bool isPersistent) {
		Init();
		TCLayer newLayer = new TCLayer(layerController, layernum);
		newLayer.uiCamera = uiCamera;
		newLayer.isPersistent = isPersistent;
		TCLayer[] newLayers = new TCLayer[layers.Length+1];
		for(int i=0; i<layers.Length; i++) {
			newLayers[i] = layers[i];
		}
		newLayers[layers.Length] = newLayer;
		layers = newLayers;
	}

	public static void RemoveLayer(GameObject layerController) {
		// The new array is one shorter, so exactly one layer is expected to have this
		// layerController; any matching layer is skipped.
		TCLayer[] newLayers = new TCLayer[layers.Length-1];
		int newLayerPos = 0;
		for(int i=0; i<layers.Length; i++) {
			if(layerController==layers[i].layerController) {continue;}
			newLayers[newLayerPos] = layers[i];
			newLayerPos++;
		}
		layers = newLayers;
	}

	
	public static void AddLayerElement(GameObject elementToAdd, TCPhase listenedPhase, TCLayer.TCCallback callback) {
		// Element and callback registrations always go to the layer added last.
		GetTopLayer().RegisterElement(elementToAdd, listenedPhase, callback);
	}
	
	public static void AddCallback(TouchPhase listenedPhase, TCLayer.TCCallback callback) {
		GetTopLayer().RegisterPhaseEventCallback(listenedPhase, callback);
	}
	
	public static void RemoveCallback(TouchPhase listenedPhase, TCLayer.TCCallback callback) {
		GetTopLayer().UnregisterPhaseEventCallback(listenedPhase, callback);
	}
	
	public static void RegisterPinchZoom(TCLayer.PinchZoomCallback callback) {
		GetTopLayer().RegisterPinchZoom(callback);
	}
	
	public static void UnregisterPinchZoom(TCLayer.PinchZoomCallback callback) {
		GetTopLayer().UnregisterPinchZoom(callback);
	}
	
	/// <summary>
	/// The top of the stack is the last entry; null when there are no layers, which Update checks.
	/// </summary>
	static TCLayer GetTopLayer() {
		if(layers.Length==0) {
			return null;
		}
		return layers[layers.Length-1];
	}
	

	/// <summary>
	/// Persistent layers other than the top one receive the same hit checks as the top layer.
	/// </summary>
	static void CheckPersistentLayersHit(TCPhase phase, TouchData touch) {
		foreach (TCLayer layer in layers) {
			if (layer != null && layer != GetTopLayer() && layer.isPersistent) {
				layer.CheckElementsForHit(phase, touch);
			}
		}
	}

	static void CheckPersistentLayersZoomPinch(TouchData[] touchData) {
		foreach (TCLayer layer in layers) {
			// Persistent layers take part in a pinch only when they have a pinch callback, as the
			// top layer must.
			if (layer != null && layer != GetTopLayer() && layer.isPersistent && layer.registeredPinchZoom) {
				layer.CheckPinchZoom(touchData);
			}
		}
	}

	static void ResetAllPinchZoomDistances () {
		foreach (TCLayer layer in layers) {
			// Zero makes the next CheckPinchZoom report 0 instead of a jump from an old pinch.
			layer.lastPinchZoomDistance = 0;
		}
	}
	
	
	public void Awake() {
		// Keeps the controller object, and so the per-frame dispatch, alive across scene loads.
		DontDestroyOnLoad(transform);
	}
	
	
	public void Update() {
		if(Input.touchCount>0) {
			// The mouse path below runs only in frames without any touch.
			TouchData[] newTouchData = new TouchData[Input.touchCount];
			for(int i=0; i<Input.touchCount; i++) {
				newTouchData[i] = GetVarsFromRealTouch(i);
			}
			touchData = MergeTouchData(newTouchData, touchData);
		}
		else {
			// A mouse touch reported as Ended last frame is cleared here, so its Ended phase is
			// dispatched once.
			if(touchBegan && touchData.Length > 0 && Ended(touchData[0].phase)) {
				touchData = new TouchData[0];
				touchBegan = false;
			}
			if(Input.GetMouseButtonDown(0)) {
				touchBegan = true;
				touchData = new TouchData[1];
				touchData[0] = new TouchData();
				touchData[0].phase = TouchPhase.Began;
				touchData[0].pos = Input.mousePosition;
				touchData[0].delta = Vector2.zero;
				touchData[0].beganPos = Input.mousePosition;
			}
			else if(touchBegan && Input.GetMouseButtonUp(0)) {
				// The release keeps the press's beganPos in the same entry, so the tap check can
				// compare both points.
				touchData[0].phase = TouchPhase.Ended;
				touchData[0].pos = Input.mousePosition;
				touchData[0].delta = Vector2.zero;
				touchData[0].endedPos = Input.mousePosition;
			}
			else if(touchBegan && touchData[0].pos != (Vector2)Input.mousePosition) {
				touchData[0].phase = TouchPhase.Moved;
				// Delta is taken before pos is overwritten: moving from (10,10) to (13,14) gives
				// (3,4).
				touchData[0].delta = Input.mousePosition - (Vector3)touchData[0].pos;
				touchData[0].pos = Input.mousePosition;
			}
			else if(touchBegan && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0)) { 
				touchData[0].phase = TouchPhase.Stationary;
				touchData[0].pos = Input.mousePosition;
				touchData[0].delta = Vector2.zero;
			}
			else {
				// Reached when no mouse touch is in progress, clearing any leftover data.
				touchData = new TouchData[0];
				touchBegan = false;
			}
		}
		// The top layer and the persistent layers under it receive touch events here.
		foreach(TouchData d in touchData) {
			if(Began(d.phase)) {		
				if(GetTopLayer()!=null) {
					GetTopLayer().CheckElementsForHit(TCPhase.Began, d);
				}			
				CheckPersistentLayersHit(TCPhase.Began, d);
			}
			else if(Ended(d.phase)) {
				if(GetTopLayer()!=null) {
					// Tap is checked before Ended, top layer first, so tap callbacks run before
					// ended callbacks for the same release.
					GetTopLayer().CheckElementsForHit(TCPhase.Tap, d);
				}
				CheckPersistentLayersHit(TCPhase.Tap, d);
				if(GetTopLayer()!=null) {
					GetTopLayer().CheckElementsForHit(TCPhase.Ended, d);
				}			
				CheckPersistentLayersHit(TCPhase.Ended, d);
			}
			else if(Moved(d.phase)) {
				if(GetTopLayer()!=null) {
					GetTopLayer().CheckElementsForHit(TCPhase.Moved, d);
				}
				CheckPersistentLayersHit(TCPhase.Moved, d);
			}
			else if(Stationary(d.phase)) {
				if(GetTopLayer()!=null) {
					GetTopLayer().CheckElementsForHit(TCPhase.Stationary, d);
				}
				CheckPersistentLayersHit(TCPhase.Stationary, d);
			}
		}
		// Each frame with two touches or more reports the pinch; one with fewer ends it.
		if(touchData.Length>1) {
			if(GetTopLayer()!=null && GetTopLayer().registeredPinchZoom) {
				// Only the first two touches set the pinch distance.
				GetTopLayer().CheckPinchZoom(touchData);
			}
			CheckPersistentLayersZoomPinch(touchData);
		}
		else {
			ResetAllPinchZoomDistances();
		}
	}
	
	
	
	bool Began(TouchPhase phase) {
		return phase == TouchPhase.Began ;
	}
	
	bool Ended(TouchPhase phase) {
		return phase == TouchPhase.Ended;
	}
	
	bool Moved(TouchPhase phase) {
		return phase == TouchPhase.Moved;
	}
	
	bool Stationary(TouchPhase phase) {
		return phase == TouchPhase.Stationary;
	}
	
	bool Canceled(TouchPhase phase) {
		return phase == TouchPhase.Canceled;
	}
	

	/// <summary>
	/// beganPos and endedPos are filled only on the frame of that phase and stay zero otherwise,
	/// until MergeTouchData restores beganPos.
	/// </summary>
	TouchData GetVarsFromRealTouch(int touchIndex) {
		Touch realTouch = Input.GetTouch(touchIndex);
		TouchData returnTouch = new TouchData();
		returnTouch.pos = realTouch.position;
		returnTouch.phase = realTouch.phase;
		returnTouch.delta = realTouch.deltaPosition;
		returnTouch.id = realTouch.fingerId;
		if(Began(returnTouch.phase)) {
			returnTouch.beganPos = returnTouch.pos;	
		}
		else if(Ended(returnTouch.phase)) {
			returnTouch.endedPos = returnTouch.pos;
		}
		return returnTouch;
	}
	
	
	/// <summary>
	/// Yields one entry per current touch in device order; fingers no longer reported drop out, and
	/// a new finger id is used as read.
	/// </summary>
	TouchData[] MergeTouchData(TouchData[] newTouchData, TouchData[] touchData) {
		TouchData[] mergedTouchData = new TouchData[newTouchData.Length];
		int mergedTouchDataIndex = 0;
		foreach(TouchData newTouch in newTouchData) {
			mergedTouchData[mergedTouchDataIndex] = new TouchData();
			bool found = false;
			foreach(TouchData existingTouch in touchData) {
				if(existingTouch.id == newTouch.id) {
					found = true;
					mergedTouchData[mergedTouchDataIndex].pos = newTouch.pos;
					mergedTouchData[mergedTouchDataIndex].phase = newTouch.phase;
					mergedTouchData[mergedTouchDataIndex].delta = newTouch.delta;
					mergedTouchData[mergedTouchDataIndex].id = newTouch.id;
					// beganPos comes from the stored touch because real touches only carry it on
					// their Began frame; a finger id that begins again takes its own.
					mergedTouchData[mergedTouchDataIndex].beganPos = Began(newTouch.phase) ? newTouch.beganPos : existingTouch.beganPos;
					mergedTouchData[mergedTouchDataIndex].endedPos = newTouch.endedPos;
					break;
				}
			}
			if(!found) {
				mergedTouchData[mergedTouchDataIndex] = newTouch;
			}
			mergedTouchDataIndex++;
		}
		return mergedTouchData;
	}
	
	
}
