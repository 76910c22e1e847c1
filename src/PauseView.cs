/*
 * Switches the pause screen between its main popup and a confirm box, recording which is shown in
 * isConfirmShow.
 */
using UnityEngine;

public class PauseView : MonoBehaviour  {

	Transform confirm, popup;
	public bool isConfirmShow=false;
	
	// Use this for initialization
	void Start () {
		confirm=transform.FindChild("confirm");
		confirm.gameObject.SetActive(false);
		popup=transform.FindChild("popup");
	}
	
	public void showConfirm(){
		confirm.gameObject.SetActive(true);
		popup.gameObject.SetActive(false);
		isConfirmShow=true;
	}
	
	public void hideConfirm(){
		confirm.gameObject.SetActive(false);
		popup.gameObject.SetActive(true);
		isConfirmShow=false;
	}
}
