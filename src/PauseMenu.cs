/*
 * Pause overlay driven by static Show and Hide. Show stores a message name and a target, then
 * reactivates the existing menu or instantiates a portrait or landscape prefab from Resources;
 * Hide deactivates the menu and sends the stored message to the target. Touch input uses layer 30
 * on renderCamera, registered on each enable and removed on disable. Buttons, gear and options
 * work as on the title screen, but every iTween call sets ignoretimescale and press feedback is an
 * iTween scale to 1.3, so the menu animates even when Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {
	
	/// <summary>
	/// The one live menu: Show reuses it, Hide deactivates it, and a menu placed in the level
	/// claims it in Start.
	/// </summary>
	public static PauseMenu instance;
	
	public string newsURL = string.Empty;
	public string mainMenuLevel = string.Empty;
	public GameObject playButton;
	public GameObject moreGamesButton;
	public GameObject homeButton;
	public GameObject settingsButton;
	public GameObject newsButton;
	
	public Camera renderCamera;
	
	public Animation playAnim;
	public Animation moreGamesAnim;
	public Animation settingsAnim;
	public Animation homeAnim;
	public Animation newsAnim;
	
	public GameObject settingsGear;
	public GameObject optionParent;
	public GameObject sound;
	public GameObject music;
	
	private bool settingsUp;
	private bool cancelHideOptions;
	
	/// <summary>
	/// Message name and receiver saved by Show for Hide; static because both methods are static and
	/// Show can run before any menu exists.
	/// </summary>
	private static string callback = string.Empty;
	private static GameObject callbackHolder;
	
	public static void Show (ScreenOrientation orientation, string cb, GameObject cbHolder) {
		callback = cb;
		callbackHolder = cbHolder;
		
		if(instance) {
			// Reactivating every child runs OnEnable again, which registers the touch layer anew.
			instance.gameObject.SetActiveRecursively(true);
		} else {
			Transform menuPrefab;
			// Portrait and upside-down portrait load the portrait prefab, and every other
			// orientation value loads the landscape one.
			if(orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown) {
				menuPrefab = Resources.Load("Pause Menu (Portrait)", typeof(Transform)) as Transform;
			} else {
				menuPrefab = Resources.Load("Pause Menu (Landscape)", typeof(Transform)) as Transform;
			}
			
			// The loaded menu is the instance at once, so its Start leaves it shown.
			instance = (Instantiate(menuPrefab, menuPrefab.position, menuPrefab.rotation) as Transform).GetComponent<PauseMenu>();
		}
	}
	
	public static void Hide () {
		// Deactivating runs OnDisable, which removes the touch layer before the message goes out.
		instance.gameObject.SetActiveRecursively(false);
		// SendMessage calls the method named by callback on the components of callbackHolder.
		callbackHolder.SendMessage(callback);
	}
	
	void Start () {
		// A menu that a level holds from its start hides until Show.
		if(instance != this) {
			instance = this;
			gameObject.SetActiveRecursively(false);
		}
		
		SetCorrectSettingsState();
		InvokeRepeating("SetCorrectSettingsState", 1, 1);
	}
	
	void OnEnable () {
		// Uses renderCamera instead of the main camera, and the layer is built again on every
		// enable.
		TouchController.AddLayer (gameObject, 30, renderCamera, false);
		TouchController.AddLayerElement (sound, TCPhase.Tap, new TCLayer.TCCallback(ToggleSound));
		TouchController.AddLayerElement (music, TCPhase.Tap, new TCLayer.TCCallback(ToggleMusic));
		TouchController.AddLayerElement (playButton, TCPhase.Tap, new TCLayer.TCCallback(Play));
		TouchController.AddLayerElement (moreGamesButton, TCPhase.Tap, new TCLayer.TCCallback(ShowMoreGames));
		TouchController.AddLayerElement (settingsButton, TCPhase.Tap, new TCLayer.TCCallback(ShowSettings));
		TouchController.AddLayerElement (homeButton, TCPhase.Tap, new TCLayer.TCCallback(LoadMainMenu));
		TouchController.AddLayerElement (newsButton, TCPhase.Tap, new TCLayer.TCCallback(ShowNews));
		
		TouchController.AddLayerElement (playButton, TCPhase.Began, new TCLayer.TCCallback(PlayBegan));
		TouchController.AddLayerElement (moreGamesButton, TCPhase.Began, new TCLayer.TCCallback(MoreGamesBegan));
		TouchController.AddLayerElement (settingsButton, TCPhase.Began, new TCLayer.TCCallback(SettingsBegan));
		TouchController.AddLayerElement (homeButton, TCPhase.Began, new TCLayer.TCCallback(HomeBegan));
		TouchController.AddLayerElement (newsButton, TCPhase.Began, new TCLayer.TCCallback(NewsBegan));
		
		TouchController.AddCallback (TouchPhase.Ended, new TCLayer.TCCallback(ResetButtons));
		
		// Clears any press scale left from the last time the menu was hidden; null is passed
		// because ResetButtons never reads its argument.
		ResetButtons(null);
		// Syncs the option sprites on every show, apart from the once-a-second refresh begun in
		// Start.
		SetCorrectSettingsState();
	}
	
	void OnDisable () {
		TouchController.RemoveLayer(gameObject);
	}
	
	void Play (TouchData touchData) {
		if(cancelHideOptions) {
			cancelHideOptions = false;
			return;
		}
		
		// Resuming means hiding the menu, which in turn sends the stored message to its receiver.
		Hide();
	}
	
	void ShowMoreGames (TouchData touchData) {
		PluginsController.ShowMoreGames();
	}
	
	void ShowSettings (TouchData touchData) {
		
		if(!settingsUp) {
			// The same 180-degree gear turn as the title screen, but ignoretimescale keeps it
			// running at any Time.timeScale.
			Hashtable rotateHash = iTween.Hash("time", 0.3, "z", 180, "islocal", true, "oncomplete", "SettingsUp", "oncompleteparams", true, "oncompletetarget", gameObject, "easetype", "linear", "ignoretimescale", true);
			iTween.RotateTo (settingsGear, rotateHash);
			ShowSettingsOptions(1);
		}
	}
	
	void HideSettings (TouchData touchData) {
		if(cancelHideOptions) {
			cancelHideOptions = false;
			return;
		}
		
		Hashtable rotateHash = iTween.Hash("time", 0.3, "z", 0, "islocal", true, "oncomplete", "SettingsUp", "oncompleteparams", false, "oncompletetarget", gameObject, "easetype", "linear", "ignoretimescale", true);
		iTween.RotateTo (settingsGear, rotateHash);
		HideSettingsOptions(2);
	}
	
	void SettingsUp (bool isSettingsUp) {
		settingsUp = isSettingsUp;
		if(settingsUp) {
			// Added only once the gear stops turning, so the opening tap's release within 0.3 s
			// does not close the options.
			TouchController.AddCallback (TouchPhase.Ended, new TCLayer.TCCallback(HideSettings));
		} else {
			TouchController.RemoveCallback (TouchPhase.Ended, new TCLayer.TCCallback(HideSettings));
		}
	}
	
	void ShowSettingsOptions (int option) {
		
		// Slides the options to local y -127; on arrival ToggleOptionColliders(true) moves input
		// from the main buttons to sound and music.
		Hashtable moveHash = iTween.Hash("time", 0.3, "y", -127, "islocal", true, "oncomplete", "ToggleOptionColliders", "oncompleteparams", true, "oncompletetarget", gameObject, "easetype", "linear", "ignoretimescale", true);
		iTween.MoveTo(optionParent, moveHash);
	}
	
	void HideSettingsOptions (int option) {
		
		// Input goes back to the main buttons at once, before the 0.3 s slide to y 93.
		ToggleOptionColliders(false);
		
		Hashtable moveHash = iTween.Hash("time", 0.3, "y", 93, "islocal", true, "easetype", "linear", "ignoretimescale", true);
		iTween.MoveTo(optionParent, moveHash);
	}
	
	/// <summary>
	/// Exactly one group takes taps: sound and music when enable is true, otherwise the five main
	/// buttons.
	/// </summary>
	void ToggleOptionColliders (bool enable) {
		sound.collider.enabled = enable;
		music.collider.enabled = enable;
		
		playButton.collider.enabled = !enable;
		moreGamesButton.collider.enabled = !enable;
		settingsButton.collider.enabled = !enable;
		homeButton.collider.enabled = !enable;
		newsButton.collider.enabled = !enable;
	}
	
	void ToggleSound (TouchData touchData) {
		// The next HideSettings or Play call sees this flag, clears it and returns, so the panel
		// stays open.
		cancelHideOptions = true;
		
		Sounds.ToggleSFX();
		// The sprites are set from a fresh read of both Sounds settings, not from the toggle's
		// return value.
		SetCorrectSettingsState();
	}
	
	void ToggleMusic (TouchData touchData) {
		cancelHideOptions = true;
		
		Sounds.ToggleBGM();
		SetCorrectSettingsState();
	}
	
	void SetCorrectSettingsState () {
		bool shouldPlay = Sounds.ShouldPlaySFX();
		string animName = shouldPlay ? "on" : "off";
		sound.GetComponent<PackedSprite>().PlayAnim(animName);
		
		shouldPlay = Sounds.ShouldPlayBGM();
		animName = shouldPlay ? "on" : "off";
		music.GetComponent<PackedSprite>().PlayAnim(animName);
	}
	
	void LoadMainMenu (TouchData touchData) {
		StartCoroutine("MainMenu");
	}
	
	IEnumerator MainMenu () {
		// Waits for the end of the frame so it finishes before the level changes.
		yield return new WaitForEndOfFrame();
		Application.LoadLevel(mainMenuLevel);
	}
	
	void ShowLeaderboards (TouchData touchData) {
		PluginsController.ShowLeaderboards();
	}
	
	void ShowNews (TouchData touchData) {
		PluginsController.ShowWebPage("http://" + newsURL);
	}

	void PlayBegan (TouchData touchData) {
		Animate(playAnim.gameObject);
	}
	
	void MoreGamesBegan (TouchData touchData) {
		Animate(moreGamesAnim.gameObject);
	}
	
	void SettingsBegan (TouchData touchData) {
		Animate(settingsAnim.gameObject);
	}
	
	void HomeBegan (TouchData touchData) {
		Animate(homeAnim.gameObject);
	}
	
	void NewsBegan (TouchData touchData) {
		Animate(newsAnim.gameObject);
	}
	
	void ResetButtons (TouchData touchData) {
		// The type filter stops only scale tweens on each button.
		iTween.Stop(playAnim.gameObject, "scale");
		iTween.Stop(moreGamesAnim.gameObject, "scale");
		iTween.Stop(settingsAnim.gameObject, "scale");
		iTween.Stop(newsAnim.gameObject, "scale");
		iTween.Stop(homeAnim.gameObject, "scale");

		// Each button snaps back to unit scale wherever its 1.3 tween had reached.
		playAnim.transform.localScale = Vector3.one;
		moreGamesAnim.transform.localScale = Vector3.one;
		settingsAnim.transform.localScale = Vector3.one;
		homeAnim.transform.localScale = Vector3.one;
		newsAnim.transform.localScale = Vector3.one;
	}
	
	void Animate (GameObject button) {
		// Grows the button to 1.3 times over 0.3 s regardless of timescale; ResetButtons undoes
		// this on release.
		Hashtable scaleHash = iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3, "ignoretimescale", true);
		iTween.ScaleTo (button, scaleHash);
	}
}
