using UnityEngine;

public class Game {
	public static string player = "knight";
	public static int level = 1;
	public static int levelForRestart = 1;
	public static bool isAdvanced;
	public static bool isBossRush;
	public static bool showFinalText;
	public static bool firstRun;
	public static int nameCounter;
	public static int customWeapon;

	// play field in world units: 480 logic px at 50 px a unit around 0 (AbstractMoveEntity.convertX, ShotBehaviour)
	public static float left = -4.8f;
	public static float right = 4.8f;

	private static bool paused;
	// setting it pauses / resumes every AbstractBehavior on the scene (once per change)
	public static bool pause {
		get { return paused; }
		set {
			// Setting the same value again does nothing, so no behaviour is paused twice.
			if (value == paused) return;
			paused = value;
			// Only active objects are found, so behaviours on inactive objects get no pause or
			// resume call.
			foreach (AbstractBehavior b in Object.FindObjectsOfType<AbstractBehavior>()) {
				if (value) {
					b.pause();
				} else {
					b.unpause();
				}
			}
		}
	}

	// loaded by MainGroupBehaviour at the title; the setters save the option (defaults as PrefsManager)
	private static int skin = 14;
	public static int Skin {
		get { return skin; }
		set { skin = value; PrefsManager.saveSkin(value); }
	}

	private static bool pauseOnLevelUp = true;
	public static bool PauseOnLevelUp {
		get { return pauseOnLevelUp; }
		// The option is saved as 1 for on and 2 for off, not 0.
		set { pauseOnLevelUp = value; PrefsManager.savePauseLevel(value ? 1 : 2); }
	}

	private static bool dragonScale;
	public static bool DragonScale {
		get { return dragonScale; }
		set { dragonScale = value; PrefsManager.saveDragonScale(value ? 1 : 0); }
	}

	/// <summary>
	/// No copy is kept: every read and write goes to PrefsManager.
	/// </summary>
	public static int RateCounter {
		get { return PrefsManager.getRateCounter(); }
		set { PrefsManager.saveRateCounter(value); }
	}

	public static int RateDisplayCounter {
		get { return PrefsManager.getRatePopupDisplayCount(); }
		set { PrefsManager.saveRatePopupDisplayCount(value); }
	}

	// flags by character id (0 knight, 1 wizard, 2 knave, 3 archer, 4 tamer, 5 ninja); set with an id to unlock it
	private static string availableChar;
	public static string AvailableChar {
		get { if (availableChar == null) SetAvailableChar(); return availableChar; }
		// The value is an index: AvailableChar = "3" turns flag 3 on. The getter loads the saved
		// flags first when none are held.
		set { availableChar = unlock(AvailableChar, value); PrefsManager.saveCharacters(availableChar); }
	}

	// flags by mode id (0 normal, 1 advanced, 2 boss rush)
	private static string availableMode;
	public static string AvailableMode {
		get { if (availableMode == null) SetAvailableMode(); return availableMode; }
		set { availableMode = unlock(AvailableMode, value); PrefsManager.saveMode(availableMode); }
	}

	public static void SetAvailableChar() {
		availableChar = PrefsManager.getCharacters();
	}

	public static void SetAvailableMode() {
		availableMode = PrefsManager.getMode();
	}

	private static string unlock(string flags, string id) {
		char[] c = flags.ToCharArray();
		// An id that is not a number, or lies past the end of the flags, throws.
		c[int.Parse(id)] = '1';
		return new string(c);
	}

	// boss levels: EnemyManager.LevelUp spawns boss level/10 on 10, 20 … 80
	public static bool isBossLevel() {
		// Only levels 10 to 80 count; level 0 and level 90 are not boss levels.
		return level > 0 && level < 81 && level % 10 == 0;
	}

	// "knight" -> "KnightControl": the hero's PlayerControl subclass on the "player" object
	public static string script() {
		// player must not be empty.
		return char.ToUpper(player[0]) + player.Substring(1) + "Control";
	}

	private static PlayerControl control;
	private static string controlOf;

	// cached: the "player" object is deactivated on death and found again only when it is gone or the hero changed
	public static PlayerControl playerControl() {
		if (control == null || controlOf != player) {
			// GameObject.Find returns only active objects, so while the hero is inactive this
			// gives null and the next call looks again.
			GameObject go = GameObject.Find("player");
			control = go == null ? null : go.GetComponent(script()) as PlayerControl;
			// The hero is recorded even when nothing was found; the null control makes the next
			// call retry.
			controlOf = player;
		}
		return control;
	}

	public static Vector3 getPlayerPos() {
		// This throws NullReferenceException while there is no control.
		return playerControl().transform.position;
	}
}
