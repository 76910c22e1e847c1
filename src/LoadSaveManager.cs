using UnityEngine;

public class LoadSaveManager {

	// at the start of a run (GUIManager): the local copy ("json", kept by getData) and, when signed in, the cloud slot
	public static void save() {
		string data = PrefsManager.getData();
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayManager>.instance.SaveCloudData(data);
		}
	}

	// at sign-in: a cloud save replaces prefs that were never saved here; setData reloads the title
	public static void checkForSaves() {
		string data = SA_Singleton<GooglePlayManager>.instance.LoadCloudData();
		if (data != null && PlayerPrefs.GetString("json", string.Empty) == string.Empty) {
			PlayerPrefs.SetString("json", data);
			PrefsManager.setData(data);
		}
	}
}
