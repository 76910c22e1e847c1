/*
 * Turns keyboard or gamepad input into jump and left/right actions, sent to the store while its
 * popup is open or to the player otherwise. Start places the buttons from the controls setting and
 * screen aspect, and the pause button from the skin. Horizontal input acts once per press, with
 * flags remembering the held direction. Jumping also speeds up any typing text, and jumpUp slows
 * it again.
 */
using UnityEngine;

public class MoveButtonsBehaviour : MonoBehaviour {
	bool leftPressed, rightPressed;
	Transform btnLeft,btnRight;
	TypeWriterText typeWriterText;
	// Use this for initialization
	void Start () {
		float aspect = (float)Screen.width/Screen.height;
		btnLeft = transform.FindChild("left_btn");
		btnRight = transform.FindChild("right_btn");
		btnRight.GetComponent< OverButton >().setDownState();
		// Controls setting 1 only moves buttons on narrow screens; other settings put jump on the
		// left and the arrows on the right.
		if(aspect<=1.50 && PrefsManager.getControls()==1){

			setX(transform.FindChild("jump_btn"), 2.52f);
			setX(btnLeft,-3.6f);
			setX(btnRight,-2.06f);
		}

		if(PrefsManager.getControls()!=1){
			setX(transform.FindChild("jump_btn"), -3.4f);
			if(aspect<=1.50){
				 setX(transform.FindChild("jump_btn"), -2.33f);
			}
			setX(btnLeft,2f);
			setX(btnRight,3.44f);
		}

		if(Game.Skin==4){
			setXY(transform.FindChild("pause_btn"), 0.08f,0.71f);
		}else if(Game.Skin==5 || Game.Skin==6){
			setXY(transform.FindChild("pause_btn"), 0.08f,0.47f);	
		}else if(Game.Skin==1 || Game.Skin==2 || Game.Skin==3 || Game.Skin==7){
			setXY(transform.FindChild("pause_btn"), 0.0f,0.33f);			
		}


		typeWriterText = FindObjectOfType<TypeWriterText>();
	
		
	}
	
	// Update is called once per frame
	void Update () {	
		// A jump is allowed in the store even mid-jump, since it triggers the store's action.
		if(Input.GetButtonDown ("Jump") && (!Game.playerControl().isJump() || isStoreActive())){
			doJump();
		}
		// Neutral input clears both flags, so the next tilt counts as a new press.
		if(Input.GetAxis("Horizontal")==0f){
			leftPressed=false;
			rightPressed=false;
		}
		
		// Holding a direction acts only on the first frame; turning to the other side acts again
		// at once.
		if(Input.GetAxis("Horizontal")<0f){
			if(!leftPressed){
				doLeft();				
			}
			leftPressed=true;
			rightPressed=false;
		}else if(Input.GetAxis("Horizontal")>0){
			if(!rightPressed){
				doRight();				
			}
			leftPressed=false;
			rightPressed=true;
		}
	}

	/// <summary>
	/// Clears the held flags so a direction held through the pause acts on resume.
	/// </summary>
	public void unpause(){
		leftPressed=false;
		rightPressed=false;
	}

	public void enableBtn(string btn, bool isEnabled){
		transform.FindChild(btn).GetComponent< tk2dUIItem >().enabled=isEnabled;


	}

	void setX(Transform btn, float x){

		Vector3 v = btn.position;
		v.x=x;
		btn.position=v;
	}

	void setXY(Transform btn, float x, float y){

		Vector3 v = btn.localPosition;
		v.x=x;
		v.y=y;
		btn.localPosition=v;
	}

	void doJump(){

		if(isStoreActive()){
			storeView().doAction();	
		} else{
			Game.playerControl().doJump();
		}	

		if(typeWriterText.startShowing){
			FindObjectOfType<TypeWriterText>().fast();
		}	
	}

	void jumpUp(){
		if(typeWriterText.startShowing){
				typeWriterText.slow();
		}
	}

	 void doLeft(){
		 btnLeft.GetComponent< OverButton >().setDownState();
		btnRight.GetComponent< OverButton >().setUpState();

		if(isStoreActive()){
			storeView().doLeft();
		} else {
			Game.playerControl().doLeft();
		}
	}

	 void doRight(){
		 btnLeft.GetComponent< OverButton >().setUpState();
		btnRight.GetComponent< OverButton >().setDownState();
		if(isStoreActive()){
			storeView().doRight();
		} else {
			Game.playerControl().doRight();
		}
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this is true only while the store popup is
	/// shown.
	/// </summary>
	bool isStoreActive(){
		return GameObject.Find("store_popup")!=null;
	}

	StoreView storeView(){
		return GameObject.Find("store_popup").GetComponent<StoreView>();
	}

	
}
