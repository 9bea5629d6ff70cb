/*
 * Holds one input layer: a camera, a physics layer number, layer-wide callbacks for each phase,
 * and an array of elements, each tying a collider to one phase and callback. Registration adds
 * callbacks and elements and sets flags marking which phases need raycasts. CheckElementsForHit
 * runs once per touch and phase: it fires the layer-wide callback, then raycasts on objLayer
 * through uiCamera and fires matching elements that were hit. CheckPinchZoom turns two touches
 * into a change in world distance, remembered in lastPinchZoomDistance.
 */
using UnityEngine;
using System.Collections;

public class TCLayer {
	
	public GameObject layerController;
	/// <summary>
	/// Must be assigned before any hit or pinch check, because raycasts and world points go through
	/// it; the constructor leaves it unset.
	/// </summary>
	public Camera uiCamera;
	public int objLayer;
	public bool isPersistent;
	
	public TCElement[] elements;
	
	/// <summary>
	/// Set only by RegisterElement, and read by CheckElementsForHit to skip raycasting for phases
	/// no element listens to.
	/// </summary>
	public bool registeredBegan = false;
	public bool registeredEnded = false;
	public bool registeredMoved = false;
	public bool registeredStationary = false;
	public bool registeredTap = false;
	
	public bool registeredPinchZoom = false;
	
	/// <summary>
	/// World distance between the two touches at the previous pinch check; zero marks a new pinch.
	/// </summary>
	public float lastPinchZoomDistance;
	
	public event TCCallback beganCallback;
	public event TCCallback endedCallback;
	public event TCCallback movedCallback;
	public event TCCallback stationaryCallback;
	public event PinchZoomCallback pinchZoomCallback;
	

	public TCLayer(GameObject obj, int layernum) {
		layerController = obj;
		elements = new TCElement[0];
		beganCallback = null;
		endedCallback = null;
		movedCallback = null;
		stationaryCallback = null;
		registeredBegan = false;
		registeredEnded = false;
		registeredMoved = false;
		registeredStationary = false;
		registeredTap = false;
		registeredPinchZoom = false;
		isPersistent = false;
		objLayer = layernum;
	} 
	

	public void RegisterPhaseEventCallback(TouchPhase phase, TCCallback callback) {
		switch(phase) {
		case TouchPhase.Began :
			beganCallback += callback;
			break;
		case TouchPhase.Ended :
			endedCallback += callback;
			break;
		case TouchPhase.Moved :
			movedCallback += callback;
			break;
		case TouchPhase.Stationary :
			stationaryCallback += callback;
			break;
		}
	}
	
	public void UnregisterPhaseEventCallback(TouchPhase phase, TCCallback callback) {
		switch(phase) {
		case TouchPhase.Began :
			beganCallback -= callback;
			break;
		case TouchPhase.Ended :
			endedCallback -= callback;
			break;
		case TouchPhase.Moved :
			movedCallback -= callback;
			break;
		case TouchPhase.Stationary :
			stationaryCallback -= callback;
			break;
		}
	}

	public void RegisterPinchZoom(PinchZoomCallback callback) {
		registeredPinchZoom = true;
		pinchZoomCallback += callback;
	}

	public void UnregisterPinchZoom(PinchZoomCallback callback) {
		pinchZoomCallback -= callback;
		// The flag stays set while any pinch callback remains on this layer.
		registeredPinchZoom = pinchZoomCallback != null;
	}

	public void RegisterElement(GameObject obj, TCPhase phase, TCCallback callback) {
		switch(phase) {
		case TCPhase.Began :
			registeredBegan = true;
			break;
		case TCPhase.Ended :
			registeredEnded = true;
			break;
		case TCPhase.Moved :
			registeredMoved = true;
			break;
		case TCPhase.Stationary :
			registeredStationary = true;
			break;
		case TCPhase.Tap :
			registeredTap = true;
			break;
		}
		// Moving the object onto objLayer lets the layer-masked raycast in CheckAllHit find its
		// collider.
		obj.layer = objLayer;
		TCElement newElement = new TCElement(obj, phase, callback);
		// Grows the array by one and keeps registration order, which is the order element
		// callbacks fire in.
		TCElement[] newElements = new TCElement[elements.Length+1];
		for(int i=0; i<elements.Length; i++) {
			newElements[i] = elements[i];
		}
		newElements[elements.Length] = newElement;
		elements = newElements;
	}
	
	public void CheckElementsForHit(TCPhase phase, TouchData touchData) {
		switch(phase) {
		case TCPhase.Began :
			// The layer-wide callback runs for every touch in this phase, whether or not anything
			// is hit.
			if(beganCallback!=null) {
				beganCallback(touchData);
			}	
			if(!registeredBegan) {return;}
			break;
		case TCPhase.Ended :
			if(endedCallback!=null) {
				endedCallback(touchData);
			}
			if(!registeredEnded) {return;}
			break;
		case TCPhase.Moved :
			if(movedCallback!=null) {
				movedCallback(touchData);
			}
			if(!registeredMoved) {return;}
			break;
		case TCPhase.Stationary :
			if(stationaryCallback!=null) {
				stationaryCallback(touchData);
			}
			if(!registeredStationary) {return;}
			break;
		case TCPhase.Tap :
			// Tap has no layer-wide callback and only reaches elements.
			if(!registeredTap) {return;}
			break;
		}
		
		if(phase!=TCPhase.Tap) {
			Hashtable hits = CheckAllHit(touchData.pos);
			foreach (TCElement element in elements) {
				if(element.eventRegistered==phase && InHits(element.uiCollider, hits)) {
					element.callback(touchData);
				}
			}
		}
		else {
			// A tap counts only if the collider is under both the press and release points, so
			// releasing off a button fires nothing.
			Hashtable hitsBegan = CheckAllHit(touchData.beganPos);
			Hashtable hitsEnded = CheckAllHit(touchData.endedPos);
			foreach (TCElement element in elements) {
				if(element.eventRegistered==phase && InHits(element.uiCollider, hitsBegan) && InHits(element.uiCollider, hitsEnded)) {
					element.callback(touchData);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns every collider on objLayer along the camera ray within 1000 units, as Hashtable
	/// keys; with objLayer 8 the mask is 256.
	/// </summary>
	Hashtable CheckAllHit(Vector2 pos) {
		int layerMask = 1 << objLayer;
		Ray ray = uiCamera.ScreenPointToRay(pos);
		RaycastHit[] raycastHits = Physics.RaycastAll(ray, 1000, layerMask);
		Hashtable hits = new Hashtable();
		foreach(RaycastHit hit in raycastHits) {
			hits[hit.collider] = false;
		}
		return hits;
	}

	bool InHits(Collider uiCollider, Hashtable hits) {
		if(hits.Count<1) {
			return false;
		}
		return (hits.Contains(uiCollider));
	}



    Vector3 GetWorldPoint(TouchData touchData) {
	    return uiCamera.ScreenToWorldPoint(new Vector3(touchData.pos.x, touchData.pos.y, uiCamera.nearClipPlane));
	}
	

    Vector3 GetDelta(TouchData touchData) {
	    return uiCamera.ScreenToWorldPoint(new Vector3(touchData.delta.x, touchData.delta.y, uiCamera.nearClipPlane));
	}

	
	/// <summary>
	/// Reads touches[0] and touches[1] only. The value is previous minus current distance: fingers
	/// going from 5 to 3 units apart report 2.
	/// </summary>
	public void CheckPinchZoom(TouchData[] touches) {
		var distance = Vector3.Distance(GetWorldPoint(touches[0]), GetWorldPoint(touches[1]));
		float distanceDiff = lastPinchZoomDistance - distance;
		// With no previous distance, the first check reports 0 rather than the whole distance.
		if(lastPinchZoomDistance == 0) {
			pinchZoomCallback(0);
		}
		else {
			pinchZoomCallback(distanceDiff);
		}
		lastPinchZoomDistance = distance;
	}

	public delegate void TCCallback(TouchData touchData);
	public delegate void PinchZoomCallback(float distanceDiff);
}



/// <summary>
/// Binds the object's collider, read at registration, to one phase and callback.
/// </summary>
public class TCElement {
	public TCPhase eventRegistered;
	public Collider uiCollider;
	public TCLayer.TCCallback callback;
	
	public TCElement(GameObject obj, TCPhase e, TCLayer.TCCallback c) {
		eventRegistered = e;
		uiCollider = obj.collider;
		callback = c;
	}
}
