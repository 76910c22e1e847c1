/*
 * Runs the tavern hub. Start places the knight by the scene the player came from, and goes
 * straight into the bard shop when arriving from character select. It also hands the ad popup to
 * AdManager and hides it. Each open* method shows a shop through the shared ShopView popup and
 * moves the knight next to that shop's counter. Escape returns to the title scene unless an ad or
 * thanks popup is showing.
 */
using UnityEngine;

public class TavernView : MonoBehaviour {
    public Transform shop_popup;
	
	private GameObject ad_popup;
	
	private Transform knight;
	
	public static bool thanksPopupIsActive = false;
    private void Start () {
        ScreenManager.alignTopLeft (transform.FindChild ("btnExitTop") );
        knight = transform.FindChild("knight");
        
        // Coming back from the graveyard, the knight appears flipped, with an x scale of -1, by
        // the graveyard exit.
        if (ScreenManager.getPrevScene() == ScreenManager.GRAVE) {
            positionKnight(-2.58f, -2.27f, -1);
        }
        if (ScreenManager.getPrevScene() == ScreenManager.CHAR_SELECT) {
            openBard();
        }
                
		// GameObject.Find only finds active objects, so the popup must be looked up and stored
		// before it is deactivated.
		AdManager.initTavern (GameObject.Find ("ad_popup"));
		ad_popup = GameObject.Find ("ad_popup");
		GameObject.Find ("ad_popup").SetActive (false);

    }

    private void showShop ( int shopId) {
        // The popup must be active before showShop runs, since that method builds slots and starts
        // animations on it. The tavern itself is then hidden until ShopView.exit turns it back on.
        shop_popup.gameObject.SetActive (true);
        shop_popup.gameObject.GetComponent<ShopView>().showShop(shopId);
        gameObject.SetActive(false);
        FindObjectOfType<InitFamePoints>().positionInShop();
    }


    /// <summary>
    /// The knight faces left or right through the sign of its x scale, which is 1 or -1 here.
    /// </summary>
    private void positionKnight (float x, float y, int scale) {
        Vector3 pos = knight.position;
        pos.x = x;
        pos.y = y;
        knight.position = pos;
        
        Vector3 s = knight.localScale;
        s.x = scale;
        knight.localScale = s;
    }
    
    private void openTaylor() {
        showShop(ShopView.SHOP_TAYLOR);
        positionKnight(-4.09f, 0.4f, 1);
    }
    
    private void openBard() {
        showShop(ShopView.SHOP_BARD);
        positionKnight(0.55f, -2.27f, 1);
    }
    
    private void openDigger() {
        showShop(ShopView.SHOP_GRAVEDIGGER);
        positionKnight(-1.93f, 0.4f, 1);
    }
    
    private void openBarkeep() {
        showShop(ShopView.SHOP_BARKEEP);
        positionKnight(-1.81f, -2.27f, 1);
    }
    
    private void openNpc() {
        positionKnight(1.57f, 0.4f, 1);
        AdManager.showMoreGames();
    }
    
    private void openVeteran() {
        ScreenManager.loadScene(ScreenManager.GRAVE);
    }
    private void exit() {
        ScreenManager.loadScene(ScreenManager.TITLE);
    }
    
    
    public void Update() {
		
        // Escape is ignored while the ad popup or the static thanks-popup flag is active.
        if (Input.GetKeyDown (KeyCode.Escape) && 
            !ad_popup.gameObject.activeInHierarchy && 
            !thanksPopupIsActive) {
            exit();
        }
	}
	
}
