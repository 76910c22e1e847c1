/*
 * Runs the title screen's main menu. Start loads the saved settings into the static Game fields,
 * fills in the version and last score, and lays out the corner buttons. Returning from character
 * select jumps straight to the mode selector, and otherwise a rate popup may appear. Google Play
 * sign-in is started after a one-second delay when preferences ask for it.
 * ActionConnectionResultReceived swaps the sign-in and sign-out buttons, and after a successful
 * connection it loads friends, checks saves and syncs offline achievements. Escape opens and
 * closes a quit confirmation, which disables the rest of the UI while shown.
 */
using System.Collections;
using UnityEngine;

public class MainGroupBehaviour : AbstractView
{
	public Transform selectGroup;
	public RatePopupManager ratePopup;

	private bool waitForAuth;
	
	public Transform btnSignIn;
	public Transform btnSignOut;
	public Transform confirm;

	private void Start ()
	{
	    transform.FindChild("buildversion").GetComponent<tk2dTextMesh>().text = "v" + new TrackedBundleVersion().current.version;
	
		// The saved preferences must reach the Game statics before any other scene reads them, so
		// they are loaded here at the start.
		Game.Skin = PrefsManager.getSkin();
		Game.PauseOnLevelUp = PrefsManager.getPauseLevel() == 1;
		Game.DragonScale = PrefsManager.getDragonScale() == 1;
		
		Game.SetAvailableChar();
		Game.SetAvailableMode();
		
		Game.firstRun = PrefsManager.isFirstRun();

        waitForAuth = true;

        Transform score = GameObject.Find ("score").transform;
        tk2dTextMesh lblScore = score.FindChild("label").GetComponent<tk2dTextMesh>();
        
        lblScore.text = "SCORE    " + PrefsManager.getLastScore();
        ScreenManager.alignTopLeft(score);
        
        ScreenManager.alignBottomRight (transform.FindChild ("btnTwitter"), 0.04f, 0.04f);
        ScreenManager.alignBottomRight (transform.FindChild ("btnFacebook"), 0.04f, 1f);
        ScreenManager.alignBottomRight (transform.FindChild ("btnSignin"), 0.04f, 2f);
        ScreenManager.alignBottomRight (transform.FindChild ("btnSignout"), 0.04f, 2f);
        
	    ScreenManager.alignBottomLeft( transform.FindChild("btnOptions"), 0.04f, 0.04f);

        // A player coming back from character select skips the main menu. The rate popup is only
        // considered when that is not the case and RateCounter is zero, and the rest of the UI is
        // disabled while it shows.
        if (ScreenManager.getPrevScene() == ScreenManager.CHAR_SELECT) {
            showSelectMode();
        } else if (Game.RateCounter == 0) {
            SpriteUtil.enableUI(false);
            ratePopup.Display();
        }
        
        updateText ("lblGraveyard", locale.textByKey ("grave") );
        updateText ("lblTavern", locale.textByKey ("tavern") );
        updateText ("lblStart", locale.textByKey ("start") );
		
		// The subscription comes before any connect call, so the result of the delayed sign-in is
		// received. OnDestroy removes it.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		updateSignButton();
		AdManager.showBootup();
		
		if (PrefsManager.signIn() || PrefsManager.firstSign()) {
			// Marks that a first sign-in has been attempted, before the attempt itself starts.
			PlayerPrefs.SetInt("firstSign", 1);
			StartCoroutine(signIn());
		}
      
	}

	/// <summary>
	/// Exactly one of the two sign buttons is active, chosen by the current ServerManager
	/// connection state.
	/// </summary>
	private void updateSignButton() {
		btnSignIn.gameObject.SetActive(!ServerManager.connected());
		btnSignOut.gameObject.SetActive(ServerManager.connected());
	}
	
	private IEnumerator signIn() {
		// Connecting waits one second after the scene starts.
		yield return new WaitForSeconds(1.0f);
		GooglePlayConnection.instance.connect();
		updateSignButton();
	}

	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		updateSignButton();
		if(result.IsSuccess) {
			Debug.Log("Connected!");
			
			ServerManager server = FindObjectOfType<ServerManager>();
			if (server) {
			    server.loadFriendList();
			}
			
			LoadSaveManager.checkForSaves();
		
			game.achievement.completeOffline();

			// Stores the signed-in state, so later visits to this screen connect again through
			// PrefsManager.signIn.
			PrefsManager.changeSign(1);
		} else {
			Debug.Log("Connection failed with code: " + result.code);
		}
	}
	
	
	private void signOut() {
		GooglePlayConnection.instance.disconnect();
		PrefsManager.changeSign(0);
		updateSignButton();
	}
	
	/// <summary>
	/// Both sign buttons are re-enabled before the scene goes away, and the connection handler is
	/// removed.
	/// </summary>
	private void OnDestroy() {
		ratePopup.Destroy ();    
		
		btnSignIn.gameObject.SetActive(true);
		btnSignOut.gameObject.SetActive(true);
		
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}
	
	private void showSelectMode() {
		selectGroup.GetComponent<SelectModeBehaviour>().show();
		gameObject.SetActive(false);
		SoundManager.PlaySound(SoundManager.TitleAudio.menuSelect);
	}

	private void showTavern() {
		SoundManager.PlaySound(SoundManager.TitleAudio.menuSelect);
		ScreenManager.loadScene(ScreenManager.TAVERN);
	}
	
	private void showGrave() {
		SoundManager.PlaySound(SoundManager.TitleAudio.menuSelect);
		ScreenManager.loadScene(ScreenManager.GRAVE);
	}
	
	private void showOptions() {
		ScreenManager.loadScene(ScreenManager.OPTIONS);
	}
	
	

	private void openTwitter() {
		Application.OpenURL ("https://twitter.com/example_studio");
	}
	
    private void openFacebook() {
        Application.OpenURL ("http://www.facebook.com/examplestudio");
    }
	
	private void load() {
	}
	
	
	private void save() {
	
	}
	
    public override void onUpdate () {
	    base.onUpdate();
        // Escape is ignored while the rate popup is up. Otherwise it toggles the quit
        // confirmation, and cancelExit re-enables the UI when it hides.
        if (Input.GetKeyDown (KeyCode.Escape) && !ratePopup.IsVisible()) {
            if (!confirm.gameObject.activeSelf) {
                SpriteUtil.enableUI(false);
                confirm.gameObject.SetActive(true);
            } else {
                cancelExit();
            }
        }
    }

    private void exit() {
        Application.Quit();
    }
    
    private void cancelExit() {
        confirm.gameObject.SetActive(false);
        SpriteUtil.enableUI(true);
    }
}
