using UnityEngine;

/// <summary>
/// The game's sound settings, both on at first, and its music, which plays looped through an
/// AudioSource on an object kept across level loads.
/// </summary>
public static class Sounds {
	
	static bool playSFX = true;
	static bool playBGM = true;
	static AudioSource music;
	
	/// <summary>
	/// Plays the clip while music is on; the clip that already plays goes on without a restart.
	/// </summary>
	public static void BGM (AudioClip clip) {
		if(!music) {
			GameObject musicObj = new GameObject("Sounds");
			Object.DontDestroyOnLoad(musicObj);
			music = musicObj.AddComponent<AudioSource>();
			music.loop = true;
		}
		if(music.clip == clip && music.isPlaying) {
			return;
		}
		music.clip = clip;
		if(playBGM) {
			music.Play();
		}
	}
	
	public static bool ToggleSFX () {
		playSFX = !playSFX;
		return playSFX;
	}
	
	/// <summary>
	/// Stops the music when it turns off and plays it again when it turns on.
	/// </summary>
	public static bool ToggleBGM () {
		playBGM = !playBGM;
		if(music && music.clip) {
			if(playBGM) {
				music.Play();
			} else {
				music.Stop();
			}
		}
		return playBGM;
	}
	
	public static bool ShouldPlaySFX () {
		return playSFX;
	}
	
	public static bool ShouldPlayBGM () {
		return playBGM;
	}
}
