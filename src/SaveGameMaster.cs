/*
 * Save slots and a shared settings tier are stored as flat keys in Velvetix.PlayerPrefs. A slot is
 * a family of keys under one prefix built from the profile and slot. The profile list is one
 * string joined by '|', and the active profile name has its own key. Save clears the slot's old
 * keys through DeleteSlot, then writes name, level, room, each global as a numbered key/value pair
 * plus their count, then the tier, and then calls Flush. Load runs only once loadAllowed is set,
 * and it refreshes the tier before checking that the slot exists.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Profiles and their save slots, kept in the save file through Velvetix.PlayerPrefs.
/// A slot holds ScriptMain's globals, level and room. The global tier keys hold what all profiles
/// share: DataGlobal's profile completions, the full screen flag and ManagerAudio's mutes.
/// </summary>
public class SaveGameMaster : MonoBehaviour {
	/// <summary>
	/// This sets the range that ClearAllSaves and the one-argument DeleteProfile clear, slots 0 to
	/// 9. Save and Load do not check a slot against it.
	/// </summary>
	const int MAX_SLOTS = 10;

	const string KEY_PROFILES = "SaveGameMaster_Profiles";
	const string KEY_ACTIVE_PROFILE = "SaveGameMaster_ActiveProfile";
	const string KEY_FULLSCREEN = "SaveGameMaster_Global_FullScreen";
	/// <summary>
	/// This is a prefix only: the profile index is appended, so profile 2's completion is stored
	/// under "SaveGameMaster_Global_Completion_2".
	/// </summary>
	const string KEY_COMPLETION = "SaveGameMaster_Global_Completion_";
	const string KEY_MUSIC_MUTE = "SaveGameMaster_Global_MusicMute";
	const string KEY_SOUND_MUTE = "SaveGameMaster_Global_SoundMute";

	/// <summary>
	/// Awake sets this, so the SaveGameMaster that wakes last is the one it holds.
	/// </summary>
	public static SaveGameMaster instance = null;

	// Loading is refused while this is false.
	public static bool loadAllowed = false;

	// Turned on when the game is entered and off while a cutscene blocks saving.
	public bool autoSaveOnExit = false;

	void Awake () {
		instance = this;
	}

	void OnApplicationQuit () {
		if(autoSaveOnExit) {
			// Every quit with autoSaveOnExit on writes slot 0 of the active profile as
			// DefaultSave, replacing whatever slot 0 held.
			Save(GetActiveProfile(), 0, "DefaultSave");
		}
	}

	public void Save(string profile, int slot, string saveName) {
		ScriptMain scriptMain = ScriptMain.instance;
		string prefix = SlotPrefix(profile, slot);

		// The slot is cleared first because globals are numbered keys. If a save with 5 globals is
		// followed by one with 3, GlobalKey3 and GlobalKey4 would otherwise linger after the count
		// drops to 3. DeleteSlot finds them through the old GlobalCount.
		DeleteSlot(profile, slot);
		Velvetix.PlayerPrefs.SetString(prefix + "Name", saveName);
		Velvetix.PlayerPrefs.SetInt(prefix + "Level", scriptMain.currentLevel);
		Velvetix.PlayerPrefs.SetInt(prefix + "Room", scriptMain.currentRoom);

		int i = 0;
		// Hashtable order is unspecified, so the index i only pairs each key with its value. Load
		// rebuilds a Hashtable and does not rely on the order.
		foreach(DictionaryEntry entry in scriptMain.globals) {
			Velvetix.PlayerPrefs.SetString(prefix + "GlobalKey" + i, entry.Key as string);
			Velvetix.PlayerPrefs.SetString(prefix + "GlobalValue" + i, entry.Value as string);
			++i;
		}
		// This is written after the loop so it equals the number of pairs written. Load and
		// DeleteSlot both walk 0 to GlobalCount - 1.
		Velvetix.PlayerPrefs.SetInt(prefix + "GlobalCount", i);

		// global tier
		DataGlobal dataGlobal = scriptMain.dataGlobal;
		// The global tier is rewritten by every save of any slot, so the latest save decides what
		// all profiles share.
		for(int p = 0; p < dataGlobal.profileCompletion.Length; ++p) {
			Velvetix.PlayerPrefs.SetInt(KEY_COMPLETION + p, dataGlobal.profileCompletion[p]);
		}
		Velvetix.PlayerPrefs.SetBool(KEY_FULLSCREEN, dataGlobal.fullScreen);
		Velvetix.PlayerPrefs.SetBool(KEY_MUSIC_MUTE, scriptMain.managerAudio.musicMute);
		Velvetix.PlayerPrefs.SetBool(KEY_SOUND_MUTE, scriptMain.managerAudio.soundMute);

		// This is the only Flush in the class. Load, CreateProfile, DeleteProfile and the Clear
		// methods change keys without calling it.
		Velvetix.PlayerPrefs.Flush();
	}

	/// <summary>
	/// The loaded profile becomes the active one, so the game goes on saving into it.
	/// </summary>
	public void Load(string profile, int slot) {
		// A refused load changes nothing, not even the active profile.
		if(!loadAllowed) {
			return;
		}

		// This is set before the slot check, so loading an empty slot still switches the active
		// profile and refreshes the tier. Only level, room and globals stay as they were.
		SetActiveProfile(profile);

		ScriptMain scriptMain = ScriptMain.instance;
		DataGlobal dataGlobal = scriptMain.dataGlobal;
		for(int p = 0; p < dataGlobal.profileCompletion.Length; ++p) {
			// Each HasKey guard keeps the value already in memory when that key was never saved,
			// as on a first run.
			if(Velvetix.PlayerPrefs.HasKey(KEY_COMPLETION + p)) {
				dataGlobal.profileCompletion[p] = Velvetix.PlayerPrefs.GetInt(KEY_COMPLETION + p);
			}
		}
		if(Velvetix.PlayerPrefs.HasKey(KEY_FULLSCREEN)) {
			dataGlobal.fullScreen = Velvetix.PlayerPrefs.GetBool(KEY_FULLSCREEN);
		}
		// The saved mutes are read at the start alone (DoneLoading); later loads keep the live ones.
		bool starting = scriptMain.gameState == ScriptMain.GAME_STATE.NONE;
		if(starting && Velvetix.PlayerPrefs.HasKey(KEY_MUSIC_MUTE)) {
			scriptMain.managerAudio.musicMute = Velvetix.PlayerPrefs.GetBool(KEY_MUSIC_MUTE);
		}
		if(starting && Velvetix.PlayerPrefs.HasKey(KEY_SOUND_MUTE)) {
			scriptMain.managerAudio.soundMute = Velvetix.PlayerPrefs.GetBool(KEY_SOUND_MUTE);
		}

		if(!SaveGameExists(profile, slot)) {
			return;
		}

		string prefix = SlotPrefix(profile, slot);
		// Level and room are read without HasKey because Save writes them together with Name,
		// which SaveGameExists has just checked.
		scriptMain.currentLevel = Velvetix.PlayerPrefs.GetInt(prefix + "Level");
		scriptMain.currentRoom = Velvetix.PlayerPrefs.GetInt(prefix + "Room");

		// A fresh table replaces scriptMain.globals rather than merging into it, so globals set
		// since the save are dropped. A missing count reads as 0 and gives an empty table.
		Hashtable globals = new Hashtable();
		int count = Velvetix.PlayerPrefs.GetInt(prefix + "GlobalCount", 0);
		for(int i = 0; i < count; ++i) {
			globals[Velvetix.PlayerPrefs.GetString(prefix + "GlobalKey" + i)] = Velvetix.PlayerPrefs.GetString(prefix + "GlobalValue" + i);
		}
		scriptMain.globals = globals;
	}

	public static bool SaveGameExists(string profile, int slot) {
		// A slot counts as present only through its Name key, which Save writes first after
		// clearing the slot.
		return Velvetix.PlayerPrefs.HasKey(SlotPrefix(profile, slot) + "Name");
	}

	public static void ClearAllSaves(string profile) {
		for(int slot = 0; slot < MAX_SLOTS; ++slot) {
			DeleteSlot(profile, slot);
		}
	}

	/// <summary>
	/// This removes KEY_COMPLETION + 0 up to PROFILE_COUNT - 1, while Save writes one such key for
	/// each entry of profileCompletion.
	/// </summary>
	public static void ClearGlobalTierKeys() {
		for(int p = 0; p < ScriptMain.PROFILE_COUNT; ++p) {
			Velvetix.PlayerPrefs.DeleteKey(KEY_COMPLETION + p);
		}
		Velvetix.PlayerPrefs.DeleteKey(KEY_FULLSCREEN);
		Velvetix.PlayerPrefs.DeleteKey(KEY_MUSIC_MUTE);
		Velvetix.PlayerPrefs.DeleteKey(KEY_SOUND_MUTE);
	}

	public static void CreateProfile(string profile) {
		// The names are copied into an ArrayList because GetProfiles returns a fixed array. Adding
		// a name that is already listed changes nothing.
		ArrayList profiles = new ArrayList(GetProfiles());
		if(!profiles.Contains(profile)) {
			profiles.Add(profile);
			SetProfiles(profiles);
		}
	}

	public static void DeleteProfile(string profile) {
		// This clears every slot up to MAX_SLOTS.
		DeleteProfile(profile, MAX_SLOTS);
	}

	/// <summary>
	/// Removes the profile and its saves in slots 0 to slots - 1.
	/// </summary>
	public static void DeleteProfile(string profile, int slots) {
		for(int slot = 0; slot < slots; ++slot) {
			DeleteSlot(profile, slot);
		}
		ArrayList profiles = new ArrayList(GetProfiles());
		// Remove takes out only the first match and does nothing if the name is absent. The slot
		// keys above are deleted either way.
		profiles.Remove(profile);
		SetProfiles(profiles);
	}

	public static string[] GetProfiles() {
		// All profiles are one '|'-joined string, so "A|B" holds two names. A profile name must
		// not contain '|', or it comes back as two.
		string profiles = Velvetix.PlayerPrefs.GetString(KEY_PROFILES, "");
		// An empty or missing list gives an empty array. Splitting "" would instead give one empty
		// name.
		if(profiles == null || profiles.Length == 0) {
			return new string[0];
		}
		return profiles.Split('|');
	}

	public static int GetProfileCount() {
		return GetProfiles().Length;
	}

	public static void SetActiveProfile(string profile) {
		Velvetix.PlayerPrefs.SetString(KEY_ACTIVE_PROFILE, profile);
	}

	/// <summary>
	/// Null until a profile has been made active.
	/// </summary>
	public static string GetActiveProfile() {
		if(Velvetix.PlayerPrefs.HasKey(KEY_ACTIVE_PROFILE)) {
			return Velvetix.PlayerPrefs.GetString(KEY_ACTIVE_PROFILE);
		}
		return null;
	}

	static void SetProfiles(ArrayList profiles) {
		// Joining an empty list stores "", which GetProfiles reads as no profiles.
		Velvetix.PlayerPrefs.SetString(KEY_PROFILES, string.Join("|", (string[])profiles.ToArray(typeof(string))));
	}

	static string SlotPrefix(string profile, int slot) {
		// For example, profile "P" and slot 3 give "SaveGameMaster_P_3_", so that slot's name key
		// is "SaveGameMaster_P_3_Name".
		return "SaveGameMaster_" + profile + "_" + slot + "_";
	}

	static void DeleteSlot(string profile, int slot) {
		string prefix = SlotPrefix(profile, slot);
		// The count is read before anything is deleted so it still tells how many numbered pairs
		// exist. An empty slot reads 0 and only the fixed keys are deleted.
		int count = Velvetix.PlayerPrefs.GetInt(prefix + "GlobalCount", 0);
		for(int i = 0; i < count; ++i) {
			Velvetix.PlayerPrefs.DeleteKey(prefix + "GlobalKey" + i);
			Velvetix.PlayerPrefs.DeleteKey(prefix + "GlobalValue" + i);
		}
		Velvetix.PlayerPrefs.DeleteKey(prefix + "GlobalCount");
		Velvetix.PlayerPrefs.DeleteKey(prefix + "Name");
		Velvetix.PlayerPrefs.DeleteKey(prefix + "Level");
		Velvetix.PlayerPrefs.DeleteKey(prefix + "Room");
	}
}
