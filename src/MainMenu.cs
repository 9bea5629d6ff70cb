/*
 * Title screen whose buttons are handled through TouchController. OnEnable registers Tap handlers
 * for play, more games, settings, leaderboards and news, plus Began handlers that play each
 * button's press animation and a global Ended callback that stops them all. Tapping settings makes
 * iTween turn the gear and slide the sound and music options in, and when the tweens end,
 * SettingsUp and ToggleOptionColliders hand input to the options and arm a release handler that
 * closes them. Start resets the time scale, syncs the option sprites once a second and starts the
 * music.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	
	/// <summary>
	/// Level name that Application.LoadLevel receives when Play runs.
	/// </summary>
	public string mainGameLevel = string.Empty;
	/// <summary>
	/// Host and path only, because ShowNews adds the plain-HTTP scheme in front.
	/// </summary>
	public string newsURL = string.Empty;
	
	public GameObject playButton;
	public GameObject moreGamesButton;
	public GameObject settingsButton;
	public GameObject gameCenterButton;
	public GameObject newsButton;
	
	public Animation playAnim;
	public Animation moreGamesAnim;
	public Animation settingsAnim;
	public Animation gameCenterAnim;
	public Animation newsAnim;
	
	public GameObject settingsGear;
	public GameObject optionParent;
	public GameObject option1;
	public GameObject option2;
	
	public Renderer mainBG;
	public Renderer edgeBG;
	public Texture mainBGTex;
	public Texture edgeBGTex;
	/// <summary>
	/// True from the end of the opening gear tween until SettingsUp(false); while it is true,
	/// ShowSettings does nothing.
	/// </summary>
	private bool settingsUp;
	/// <summary>
	/// Set by an option tap; the next Play or HideSettings call clears it and returns without
	/// acting, which keeps the panel open.
	/// </summary>
	private bool cancelHideOptions;
	
	public AudioClip bgm;

	private bool isLoading;
	
	void Start () {
		Time.timeScale = 1;
		
		SetCorrectSettingsState();
		// Re-reads the Sounds state every second, starting after one second, so the sprites follow
		// it even when it changes outside this menu's taps.
		InvokeRepeating("SetCorrectSettingsState", 1, 1);
		
		// fire it up!
		Sounds.BGM(bgm);
	}
	
	void OnEnable () {
		// Every element and callback below is added after this layer, and OnDisable removes the
		// layer through this object.
		TouchController.AddLayer (gameObject, 31, Camera.main, false);
		TouchController.AddLayerElement (option1, TCPhase.Tap, new TCLayer.TCCallback(ToggleSound));
		TouchController.AddLayerElement (option2, TCPhase.Tap, new TCLayer.TCCallback(ToggleMusic));
		TouchController.AddLayerElement (playButton, TCPhase.Tap, new TCLayer.TCCallback(Play));
		TouchController.AddLayerElement (moreGamesButton, TCPhase.Tap, new TCLayer.TCCallback(ShowMoreGames));
		TouchController.AddLayerElement (settingsButton, TCPhase.Tap, new TCLayer.TCCallback(ShowSettings));
		TouchController.AddLayerElement (gameCenterButton, TCPhase.Tap, new TCLayer.TCCallback(ShowLeaderboards));
		TouchController.AddLayerElement (newsButton, TCPhase.Tap, new TCLayer.TCCallback(ShowNews));

		// Began handlers give press feedback on the same buttons whose Tap handlers act.
		TouchController.AddLayerElement (playButton, TCPhase.Began, new TCLayer.TCCallback(PlayBegan));
		TouchController.AddLayerElement (moreGamesButton, TCPhase.Began, new TCLayer.TCCallback(MoreGamesBegan));
		TouchController.AddLayerElement (settingsButton, TCPhase.Began, new TCLayer.TCCallback(SettingsBegan));
		TouchController.AddLayerElement (gameCenterButton, TCPhase.Began, new TCLayer.TCCallback(GameCenterBegan));
		TouchController.AddLayerElement (newsButton, TCPhase.Began, new TCLayer.TCCallback(NewsBegan));
		
		// A global Ended callback, so releasing any touch stops every press animation, not only on
		// the button that was pressed.
		TouchController.AddCallback (TouchPhase.Ended, new TCLayer.TCCallback(ResetButtons));
	}
	
	void OnDisable () {
		TouchController.RemoveLayer(gameObject);
	}
	
	void Play (TouchData touchData) {
		if(cancelHideOptions) {
			cancelHideOptions = false;
			return;
		}
		
		StartCoroutine(LoadMainGame());
	}
	
	IEnumerator LoadMainGame () {
		// Waits for the end of the frame so the current frame finishes before the level switch.
		yield return new WaitForEndOfFrame();
		Application.LoadLevel(mainGameLevel);
	}
	
	void ShowMoreGames (TouchData touchData) {
		PluginsController.ShowMoreGames();
	}
	
	void ShowSettings (TouchData touchData) {
		
		// settingsUp turns true only when the gear tween completes, so a tap during the 0.3 s
		// opening still passes this check.
		if(!settingsUp) {
			// Turns the gear to local z 180 over 0.3 s, and on completion iTween sends
			// SettingsUp(true) to this object.
			Hashtable rotateHash = iTween.Hash("time", 0.3, "z", 180, "islocal", true, "oncomplete", "SettingsUp", "oncompleteparams", true, "oncompletetarget", gameObject, "easetype", "linear");
			iTween.RotateTo (settingsGear, rotateHash);
			ShowSettingsOptions(1);
		}
	}
	
	void HideSettings (TouchData touchData) {
		if(cancelHideOptions) {
			cancelHideOptions = false;
			return;
		}
		
		// Turns the gear back to 0, and completion sends SettingsUp(false), which unregisters this
		// handler.
		Hashtable rotateHash = iTween.Hash("time", 0.3, "z", 0, "islocal", true, "oncomplete", "SettingsUp", "oncompleteparams", false, "oncompletetarget", gameObject, "easetype", "linear");
		iTween.RotateTo (settingsGear, rotateHash);
		HideSettingsOptions(2);
	}
	
	void SettingsUp (bool isSettingsUp) {
		settingsUp = isSettingsUp;
		if(settingsUp) {
			// Registered only after opening finishes, so the release of the opening tap does not
			// close the panel if it comes within 0.3 s.
			TouchController.AddCallback (TouchPhase.Ended, new TCLayer.TCCallback(HideSettings));
		} else {
			TouchController.RemoveCallback (TouchPhase.Ended, new TCLayer.TCCallback(HideSettings));
		}
	}
	
	void ShowSettingsOptions (int option) {
		
		// Slides the options to local y 138, and on arrival ToggleOptionColliders(true) passes
		// input to the options.
		Hashtable moveHash = iTween.Hash("time", 0.3, "y", 138, "islocal", true, "oncomplete", "ToggleOptionColliders", "oncompleteparams", true, "oncompletetarget", gameObject, "easetype", "linear");
		iTween.MoveTo (optionParent, moveHash);
	}
	
	void HideSettingsOptions (int option) {
		
		// Input returns to the main buttons at once, before the 0.3 s slide back down to y -94
		// begins.
		ToggleOptionColliders(false);
		
		Hashtable moveHash = iTween.Hash("time", 0.3, "y", -94, "islocal", true, "easetype", "linear");
		iTween.MoveTo (optionParent, moveHash);
	}
	
	/// <summary>
	/// Exactly one group takes taps: the two options when enable is true, otherwise the five main
	/// buttons.
	/// </summary>
	void ToggleOptionColliders (bool enable) {
		option1.collider.enabled = enable;
		option2.collider.enabled = enable;
		
		playButton.collider.enabled = !enable;
		moreGamesButton.collider.enabled = !enable;
		settingsButton.collider.enabled = !enable;
		gameCenterButton.collider.enabled = !enable;
		newsButton.collider.enabled = !enable;
	}
	
	void ToggleSound (TouchData touchData) {
		cancelHideOptions = true;
		
		// ToggleSFX returns the new play state, which picks the sprite animation named on or off.
		bool shouldPlay = Sounds.ToggleSFX();
		string animName = shouldPlay ? "on" : "off";
		option1.GetComponent<PackedSprite>().PlayAnim(animName);
	}
	
	void ToggleMusic (TouchData touchData) {
		cancelHideOptions = true;
		
		bool shouldPlay = Sounds.ToggleBGM();
		string animName = shouldPlay ? "on" : "off";
		option2.GetComponent<PackedSprite>().PlayAnim(animName);
	}
	
	void SetCorrectSettingsState () {
		bool shouldPlay = Sounds.ShouldPlaySFX();
		string animName = shouldPlay ? "on" : "off";
		option1.GetComponent<PackedSprite>().PlayAnim(animName);
		shouldPlay = Sounds.ShouldPlayBGM();
		animName = shouldPlay ? "on" : "off";
		option2.GetComponent<PackedSprite>().PlayAnim(animName);
	}
	
	void ShowLeaderboards (TouchData touchData) {
		PluginsController.ShowLeaderboards();
	}
	
	void ShowNews (TouchData touchData) {
		PluginsController.ShowWebPage("http://" + newsURL);
	}
	
	void PlayBegan (TouchData touchData) {
		playAnim.Play();
	}
	
	void MoreGamesBegan (TouchData touchData) {
		moreGamesAnim.Play();
	}
	
	void SettingsBegan (TouchData touchData) {
		settingsAnim.Play();
	}
	
	void GameCenterBegan (TouchData touchData) {
		gameCenterAnim.Play();
	}

	void NewsBegan (TouchData touchData) {
		newsAnim.Play();
	}
	
	void ResetButtons (TouchData touchData) {
		playAnim.Stop();
		moreGamesAnim.Stop();
		settingsAnim.Stop();
		gameCenterAnim.Stop();
		newsAnim.Stop();
		
		// Each scale is forced back to one so a button stopped part-way through its animation
		// returns to rest size.
		playAnim.transform.localScale = Vector3.one;
		moreGamesAnim.transform.localScale = Vector3.one;
		settingsAnim.transform.localScale = Vector3.one;
		gameCenterAnim.transform.localScale = Vector3.one;
		newsAnim.transform.localScale = Vector3.one;
	}
}
