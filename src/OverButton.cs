/*
 * Lets touches slide onto on-screen buttons: each frame it rebuilds a world-space rectangle from
 * the BoxCollider and presses the tk2dUIItem while any touch is inside it. Releasing comes when
 * touches leave or all fingers lift. setUpState and setDownState switch between the two graphics.
 */
using UnityEngine;

public class OverButton : MonoBehaviour {

	bool pressed;
	Rect bounds;
	tk2dUIItem btn;
	Transform upstate,downstate;
	public bool jumpBtn=false;

	// Use this for initialization
	void Start () {
		BoxCollider b = GetComponent<BoxCollider>();
		Vector3 pos = transform.TransformPoint(b.center);

		bounds = new Rect(pos.x - b.size.x/2,
		                     pos.y - b.size.y/2,
		                     b.size.x,
		                     b.size.y);

		btn = GetComponent<tk2dUIItem>();
		upstate = transform.FindChild("ButtonGraphic");
		downstate = upstate.FindChild("down_state");

		// Non-jump buttons start showing the up graphic only.
		if(!jumpBtn){
			downstate.renderer.enabled=false;
		}

	}
	


	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0){
			// The jump button is tracked only after a press, so sliding onto it does not press it.
			if(pressed || name!="jump_btn"){
				BoxCollider b = GetComponent<BoxCollider>();
				Vector3 pos = transform.TransformPoint(b.center);
				bounds = new Rect(pos.x - b.size.x/2,
		                     pos.y - b.size.y/2,
		                     b.size.x,
		                     b.size.y);
				bool touched = false;
				foreach (Touch touch in Input.touches) {
					// Touch positions are converted with the main camera so they match the
					// world-space rectangle.
					if(bounds.Contains( Camera.main.ScreenToWorldPoint( touch.position ))){
						touched=true;
					}
				}
				if(touched){
					btn.Press(new tk2dUITouch());
					pressed=true;
				}else{
					btn.Release();
				}
			}
			
		}else{
			if(pressed){
				btn.Release();
				pressed=false;
			}
		}
	}

	public void setUpState(){
		upstate.renderer.enabled=true;
		downstate.renderer.enabled=false;
	}

	public void setDownState(){
		upstate.renderer.enabled=false;
		downstate.renderer.enabled=true;
	}
}
