using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound effects and music. A sound plays only while the effects setting is on; the music follows
/// the music setting and the screen (the quest map has its own track).
/// </summary>
public static class cAudio {

	public enum Sound {
		aww,
		applause,
		CannonCoinShoot,
		candyBiteSound,
		candyWrapperSound,
		cellReveal,
		coinBuyComplete,
		coinRegen,
		dropBox,
		fireWork,
		islandOpen,
		karmaCoin,
		karmaCollect,
		karmaUp,
		levelUp,
		limiterBuzz,
		pigmyShot,
		questUnlock,
		rewardUp,
		slotTing,
		tutorialProgress,
		upcomingPrizeEnd,
		upcomingPrizeStart,
		upgradeComplete,
		upgradeStarted,
		wheelMega,
		zombies
	}

	// The last sounds played, oldest first.
	public static List<Sound> playedSounds = new List<Sound>();
	private const int kPlayedSoundsKept = 50;

	// The music playing: "table", "quest" or "off".
	public static string music = "off";
	private static bool onQuestScene = false;

	public static void PlaySound(Sound sound) {
		if (!cMasterPrefs.Instance.AfxSoundOn) {
			return;
		}
		playedSounds.Add(sound);
		if (playedSounds.Count > kPlayedSoundsKept) {
			playedSounds.RemoveAt(0);
		}
		Debug.Log("sound: " + sound);
	}

	public static void UpdateMusic() {
		string track = onQuestScene ? "quest" : "table";
		if (!cMasterPrefs.Instance.MusicSoundOn) {
			track = "off";
		}
		if (track != music) {
			music = track;
			Debug.Log("music: " + music);
		}
	}

	public static void UpdateMusicOnQuestScene(bool isOnQuestScene) {
		onQuestScene = isOnQuestScene;
		UpdateMusic();
	}
}
