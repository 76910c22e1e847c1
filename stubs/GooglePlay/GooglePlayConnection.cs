// Stand-in for the Google Play plug-in "Android Native / Google Mobile Social" (Stan's Assets): a plain, local sign-in service; see README.
using System;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T _instance;

	public static T instance {
		get {
			if (!_instance) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GP_ConnectionResultCode { SUCCESS = 0, SIGN_IN_REQUIRED = 4 }

public class GooglePlayConnectionResult {
	public GP_ConnectionResultCode code;

	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	// settings, set by the host: the local player (null or "" = sign-in fails) and the friends
	public static string playerName;
	public static string[] friendNames = new string[0];
	static string path;

	GPConnectionState current = GPConnectionState.STATE_UNCONFIGURED;

	// kept by the instance, so a new session (Engine.reset) starts signed out
	public static GPConnectionState state { get { return instance.current; } }
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate {};

	// JSON file for achievements, scores and cloud slots (null = memory only); loaded when set
	public static string storePath {
		get { return path; }
		set { path = value; GooglePlayManager.load(value); }
	}

	public void connect() {
		current = GPConnectionState.STATE_CONNECTING;
		Engine.nextFrame(() => {
			GooglePlayConnectionResult result = new GooglePlayConnectionResult();
			if (string.IsNullOrEmpty(playerName)) {
				current = GPConnectionState.STATE_DISCONNECTED;
				result.code = GP_ConnectionResultCode.SIGN_IN_REQUIRED;
				Engine.log("sign-in failed");
			} else {
				SA_Singleton<GooglePlayManager>.instance.signIn(playerName, friendNames);
				current = GPConnectionState.STATE_CONNECTED;
				Engine.log("signed in: " + playerName);
			}
			ActionConnectionResultReceived(result);
		});
	}

	public void disconnect() {
		current = GPConnectionState.STATE_DISCONNECTED;
		Engine.log("signed out");
	}
}
