// Stand-in for iTween, the tweening library the menus call: RotateTo, MoveTo and ScaleTo tween a
// GameObject's local turn, position or scale over the frames, linearly, and then send oncomplete
// with oncompleteparams to oncompletetarget (the tweened object by default); Stop ends the tweens
// of one kind.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	
	string type;
	Hashtable args;
	Vector3 from, to;
	float elapsed;
	
	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}
	
	public static void RotateTo (GameObject target, Hashtable args) {
		Launch(target, "rotate", args);
	}
	
	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, "move", args);
	}
	
	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch(target, "scale", args);
	}
	
	public static void Stop (GameObject target, string type) {
		foreach(iTween tween in target.GetComponents<iTween>()) {
			if(tween.type == type) Destroy(tween);
		}
	}
	
	static void Launch (GameObject target, string type, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		tween.from = tween.to = tween.Value;
		if(args.Contains("scale")) tween.to = (Vector3)args["scale"];
		if(args.Contains("x")) tween.to.x = Convert.ToSingle(args["x"]);
		if(args.Contains("y")) tween.to.y = Convert.ToSingle(args["y"]);
		if(args.Contains("z")) tween.to.z = Convert.ToSingle(args["z"]);
	}
	
	Vector3 Value {
		get { return type == "rotate" ? transform.localEulerAngles : type == "move" ? transform.localPosition : transform.localScale; }
		set {
			if(type == "rotate") transform.localEulerAngles = value;
			else if(type == "move") transform.localPosition = value;
			else transform.localScale = value;
		}
	}
	
	void Update () {
		float time = Convert.ToSingle(args["time"]);
		elapsed += args.Contains("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		Value = Vector3.Lerp(from, to, elapsed / time);
		if(elapsed >= time) {
			Destroy(this);
			if(args.Contains("oncomplete")) {
				GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
			}
		}
	}
}
