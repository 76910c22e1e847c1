/*
 * Keeps a fame-points label in sync with the player model. It subscribes to FPBinding, removes the
 * handler in OnDestroy, and moves the label between its tavern and shop positions when TavernView
 * and ShopView ask.
 */
using UnityEngine;

public class InitFamePoints : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    GameModel.GetInstance().player.FPBinding += onFPChange;
	    // The handler is attached before this call, so any value it pushes through the binding
	    // already reaches the label.
	    GameModel.GetInstance().player.setDefaultValueForBinding();
	    ScreenManager.alignTopRight(transform, 0.04f, 0.04f);
	}
	
	private void onFPChange(int v) {
        updateText("lblFamePoints", v + "");
	}
	
	void updateText(string textname, string newvalue) {
        Transform textControl = transform.FindChild(textname);
        tk2dTextMesh t = textControl.GetComponent<tk2dTextMesh>();
        t.text = newvalue;
    }
    
    void OnDestroy() {
        // The player model is a shared singleton, so the handler must be removed or it would keep
        // pointing at a destroyed object.
        GameModel.GetInstance().player.FPBinding -= onFPChange;
    }
    
    public void positionInShop() {
        Vector3 pos = transform.position;
        pos.x = 2.77f;
        pos.y = 2.7f;
        transform.position = pos;
    }
    
    public void positionInTavern() {
        ScreenManager.alignTopRight(transform, 0.04f, 0.04f);
    }
}
