/*
 * Picks which rating popup to show: the first-stage popup when Game.RateDisplayCounter is 0,
 * otherwise the second stage, and then increments the counter. Closing the first popup opens the
 * second one. Closing the second re-enables the UI through SpriteUtil. Destroy removes the Close
 * handlers that Display added.
 */
using UnityEngine;

public class RatePopupManager : MonoBehaviour {	
	
	public RatePopupInitialBehaviour step01Popup;
	public RatePopupBehaviour step02Popup;

	public void Display() {
		if(step01Popup != null) {
			step01Popup.Close += OnStep01Close;
		}
		
		if(step02Popup != null) {
			step02Popup.Close += OnStep02Close;
		}
	
		if(Game.RateDisplayCounter == 0) {
			step01Popup.gameObject.SetActive(true);
		} else {
			step02Popup.gameObject.SetActive(true);
		}
	
		Game.RateDisplayCounter++;
	}

	public void Destroy() {
		if(step01Popup != null) {
			step01Popup.Close -= OnStep01Close;
		}

		if(step02Popup != null) {
			step02Popup.Close -= OnStep02Close;
		}
	}

	public bool IsVisible() {
		return step01Popup.gameObject.activeInHierarchy || step02Popup.gameObject.activeInHierarchy;
	}

	private void OnStep01Close() {
		step02Popup.gameObject.SetActive(true);
	}
	
	private void OnStep02Close() {
		SpriteUtil.enableUI(true);
	}
}
