// Stand-in for the Unity engine, a host these machines lack: only the members the menus call, a
// flat 2D scene (positions add up the parents' positions; an orthographic camera, box colliders)
// and the player loop that a host drives one frame at a time through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;
	
	public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
	public static bool operator == (Object a, Object b) { return (object)a == (object)b || (!a && !b); }
	public static bool operator != (Object a, Object b) { return !(a == b); }
	
	/// <summary>
	/// Destroys at once, with the children, the components and OnDisable, where Unity waits until
	/// the end of the frame.
	/// </summary>
	public static void Destroy (Object o) {
		if(o is GameObject go) {
			foreach(Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			foreach(Component c in go.components.ToArray()) Destroy(c);
			Engine.objects.Remove(go);
		} else {
			Component c = (Component)o;
			if(c is MonoBehaviour) Engine.Sleep((MonoBehaviour)c);
			c.gameObject.components.Remove(c);
		}
		o.destroyed = true;
	}
	
	/// <summary>
	/// Keeps the root object of o when a level loads.
	/// </summary>
	public static void DontDestroyOnLoad (Object o) {
		GameObject go = o as GameObject ?? ((Component)o).gameObject;
		go.kept = true;
	}
	
	/// <summary>
	/// Only prefabs that Resources serves are instantiated: their builder makes the copy.
	/// </summary>
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		// Only a Prefab from Resources.Load can be cloned here, by running its builder, where
		// Unity copies any object; the position is set as localPosition.
		GameObject copy = Engine.Build(((Prefab)original).build);
		copy.transform.localPosition = position;
		copy.transform.rotation = rotation;
		return copy.transform;
	}
}

public class GameObject : Object {
	public Transform transform;
	public int layer;
	public bool active = true;
	internal bool kept;
	internal List<Component> components = new List<Component>();
	
	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}
	
	public Collider collider { get { return GetComponent<Collider>(); } }
	
	public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
	
	public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }
	
	public T AddComponent<T> () where T : Component, new() {
		T c = new T();
		c.name = name;
		c.gameObject = this;
		components.Add(c);
		if(c is MonoBehaviour) Engine.Wake(c as MonoBehaviour);
		return c;
	}
	
	public void SetActiveRecursively (bool state) {
		active = state;
		foreach(MonoBehaviour b in GetComponents<MonoBehaviour>()) {
			if(state) Engine.Wake(b); else Engine.Sleep(b);
		}
		foreach(Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
	}
	
	public void SendMessage (string methodName) { SendMessage(methodName, null); }
	
	/// <summary>
	/// A name that no script defines is skipped without a word here, where Unity's default reports
	/// an error for a message that no one receives.
	/// </summary>
	public void SendMessage (string methodName, object value) {
		foreach(MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
}

public class Transform : Component {
	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	public Vector3 localEulerAngles;
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;
	
	public Transform parent {
		get { return parentTransform; }
		set {
			if(parentTransform) parentTransform.children.Remove(this);
			parentTransform = value;
			// Setting a parent keeps localPosition, so the world position moves, unlike Unity,
			// which keeps the world position; null throws here where Unity unparents.
			value.children.Add(this);
		}
	}
	
	/// <summary>
	/// Adds up the parents' local positions only, where Unity also applies their scale and
	/// rotation.
	/// </summary>
	public Vector3 position { get { return parent ? parent.position + localPosition : localPosition; } }
	
	public Quaternion rotation {
		get { return new Quaternion { eulerAngles = localEulerAngles }; }
		set { localEulerAngles = value.eulerAngles; }
	}
}

/// <summary>
/// What Resources serves: a prefab that its builder makes when instantiated.
/// </summary>
class Prefab : Transform {
	public Func<GameObject> build;
}

public class MonoBehaviour : Component {
	internal bool awoken, enabled, started;
	
	public void StartCoroutine (IEnumerator routine) { Engine.Run(this, routine); }
	
	public void StartCoroutine (string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
	
	public void InvokeRepeating (string methodName, float time, float repeatRate) {
		Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
	}
}

public class Collider : Component {
	public bool enabled = true;
}

public class BoxCollider : Collider {
	public Vector3 size = Vector3.one;
	
	internal bool Contains (Vector3 point) {
		Vector3 centre = transform.position;
		Vector3 scale = transform.localScale;
		return Math.Abs(point.x - centre.x) <= size.x * scale.x / 2 && Math.Abs(point.y - centre.y) <= size.y * scale.y / 2;
	}
}

public class Camera : Component {
	public float orthographicSize = 5;
	public float nearClipPlane = 0.3f;
	
	/// <summary>
	/// The first camera of the active objects.
	/// </summary>
	public static Camera main {
		// The first camera on any active object, where Unity returns the first enabled camera
		// tagged MainCamera.
		get { return Engine.objects.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c); }
	}
	
	public Vector3 ScreenToWorldPoint (Vector3 p) {
		float unit = 2 * orthographicSize / Screen.height;
		return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
	}
	
	public Ray ScreenPointToRay (Vector3 p) {
		return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), new Vector3(0, 0, 1));
	}
}

public class Animation : Component {
	public bool isPlaying;
	
	public void Play () {
		isPlaying = true;
		Console.WriteLine(name + " animation plays");
	}
	
	public void Stop () {
		if(isPlaying) Console.WriteLine(name + " animation stops");
		isPlaying = false;
	}
}

public class AudioClip : Object {
}

public class AudioSource : Component {
	public AudioClip clip;
	public bool loop;
	public bool isPlaying;
	
	public void Play () {
		isPlaying = true;
		Console.WriteLine("music " + clip.name + " plays" + (loop ? ", looped" : ""));
	}
	
	public void Stop () {
		isPlaying = false;
		Console.WriteLine("music " + clip.name + " stops");
	}
}

public class Renderer : Component {
}

public class Texture : Object {
}

public class Texture2D : Texture {
}

public class Material : Object {
}

public struct Rect {
}

public struct Color {
}

public class WaitForEndOfFrame {
}

public struct Vector2 {
	public float x, y;
	
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	
	public override string ToString () { return "(" + x + ", " + y + ")"; }
	
	public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
	public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
}

public struct Vector3 {
	public float x, y, z;
	
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	
	public static float Distance (Vector3 a, Vector3 b) {
		Vector3 d = a - b;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}
	
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
		t = Math.Min(1, Math.Max(0, t));
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}

/// <summary>
/// A turn kept as its Euler angles.
/// </summary>
public struct Quaternion {
	public Vector3 eulerAngles;
}

public struct Ray {
	public Vector3 origin, direction;
	
	public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Collider collider;
}

public static class Physics {
	/// <summary>
	/// The enabled box colliders of active objects on the mask's layers that the ray passes through,
	/// the ray being one of an orthographic camera.
	/// </summary>
	public static RaycastHit[] RaycastAll (Ray ray, float distance, int layerMask) {
		// Distance and direction are ignored: a collider is hit when the ray's origin falls inside
		// its box in x and y, where Unity tests along the ray.
		return Engine.objects.Where(o => o.active && (layerMask & 1 << o.layer) != 0)
			.Select(o => o.GetComponent<BoxCollider>()).Where(c => c && c.enabled && c.Contains(ray.origin))
			.Select(c => new RaycastHit { collider = c }).ToArray();
	}
}

public enum TouchPhase {
	Began,
	Moved,
	Stationary,
	Ended,
	Canceled
}

public struct Touch {
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;
	public TouchPhase phase;
}

/// <summary>
/// Holds what the host sets for the frame.
/// </summary>
public static class Input {
	public static Touch[] touches = new Touch[0];
	public static bool mouseDown, mouseUp;
	public static Vector3 mousePosition;
	
	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch (int index) { return touches[index]; }
	/// <summary>
	/// The button number is ignored, where Unity tells the buttons apart.
	/// </summary>
	public static bool GetMouseButtonDown (int button) { return mouseDown; }
	public static bool GetMouseButtonUp (int button) { return mouseUp; }
}

public enum ScreenOrientation {
	Portrait,
	PortraitUpsideDown,
	LandscapeLeft,
	LandscapeRight
}

public static class Screen {
	public static int width, height;
	public static ScreenOrientation orientation;
}

public static class Time {
	public static float timeScale = 1;
	/// <summary>
	/// The frame's time scaled by timeScale, and unscaled beside it.
	/// </summary>
	public static float deltaTime, unscaledDeltaTime, time;
}

public static class Application {
	public static void LoadLevel (string name) { Engine.level = name; }
}

public static class Resources {
	public static Object Load (string path, Type systemTypeInstance) {
		// The type argument is ignored here, where Unity loads only an asset of that type.
		return Engine.prefabs.ContainsKey(path) ? new Prefab { build = Engine.prefabs[path] } : null;
	}
}

/// <summary>
/// The host's side of the player loop: the levels and prefabs it registers, and its frames.
/// </summary>
public static class Engine {
	public const float FrameTime = 1f / 30;
	public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
	public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
	public static List<GameObject> objects = new List<GameObject>();
	internal static string level;
	internal static List<Repeat> invokes = new List<Repeat>();
	static List<Routine> routines = new List<Routine>();
	static List<MonoBehaviour> loading;
	static int frames;
	
	internal class Repeat {
		public MonoBehaviour owner;
		public string method;
		public float next, rate;
	}
	
	class Routine {
		public MonoBehaviour owner;
		public IEnumerator body;
		public int frame;
	}
	
	/// <summary>
	/// Builds objects as a loaded scene: every Awake and OnEnable runs once all of them are made.
	/// </summary>
	public static GameObject Build (Func<GameObject> build) {
		List<MonoBehaviour> outer = loading;
		loading = new List<MonoBehaviour>();
		GameObject root = build();
		List<MonoBehaviour> made = loading;
		loading = outer;
		foreach(MonoBehaviour b in made) Wake(b);
		return root;
	}
	
	internal static void Wake (MonoBehaviour b) {
		if(loading != null) {
			loading.Add(b);
			return;
		}
		if(b.destroyed || b.enabled || !b.gameObject.active) return;
		if(!b.awoken) {
			b.awoken = true;
			Call(b, "Awake");
			if(b.destroyed) return;
		}
		b.enabled = true;
		Call(b, "OnEnable");
	}
	
	internal static void Sleep (MonoBehaviour b) {
		if(!b.enabled) return;
		b.enabled = false;
		Call(b, "OnDisable");
	}
	
	internal static object Call (MonoBehaviour b, string method, params object[] args) {
		var m = b.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		return m == null ? null : m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
	}
	
	internal static void Run (MonoBehaviour owner, IEnumerator body) {
		if(body.MoveNext()) routines.Add(new Routine { owner = owner, body = body, frame = frames });
	}
	
	/// <summary>
	/// One frame: Start before a script's first Update, Update, invokes, coroutines (those waiting
	/// for the end of the frame last), then a level that was asked for.
	/// </summary>
	public static void Frame () {
		frames++;
		Time.unscaledDeltaTime = FrameTime;
		Time.deltaTime = FrameTime * Time.timeScale;
		Time.time += Time.deltaTime;
		MonoBehaviour[] live = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToArray();
		foreach(MonoBehaviour b in live) {
			if(b.enabled && !b.started) {
				b.started = true;
				Call(b, "Start");
			}
		}
		foreach(MonoBehaviour b in live) {
			if(b.enabled) Call(b, "Update");
		}
		foreach(Repeat r in invokes.ToArray()) {
			if(r.owner.destroyed) {
				invokes.Remove(r);
			} else if(Time.time >= r.next) {
				r.next += r.rate;
				Call(r.owner, r.method);
			}
		}
		Resume(false);
		Resume(true);
		if(level != null) {
			string name = level;
			level = null;
			foreach(GameObject o in objects.ToArray()) {
				if(!o.kept && !o.transform.parent) Object.Destroy(o);
			}
			Build(() => { levels[name](); return null; });
			Console.WriteLine("level " + name + " loaded");
		}
	}
	
	static void Resume (bool endOfFrame) {
		foreach(Routine r in routines.ToArray()) {
			if(!r.owner.enabled) {
				routines.Remove(r);
			} else if((r.body.Current is WaitForEndOfFrame) == endOfFrame && (endOfFrame || r.frame < frames)) {
				r.frame = frames;
				if(!r.body.MoveNext()) routines.Remove(r);
			}
		}
	}
	
	/// <summary>
	/// Ends the run: every object is destroyed, those kept across levels too.
	/// </summary>
	public static void Quit () {
		foreach(GameObject o in objects.ToArray()) {
			if(!o.transform.parent) Object.Destroy(o);
		}
		level = null;
	}
}

}
