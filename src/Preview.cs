/*
 * Shows a full-screen preview for a tailor-shop item. For a music item it also plays that track,
 * and for a skin it shows the skin's preview sprite. A click or Escape hides the preview, restores
 * the UI, and clears ShopView.prevShowing one frame later.
 */
using UnityEngine;
using System.Collections;

public class Preview : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    transform.FindChild("bg").renderer.enabled = false;
	    transform.renderer.enabled = false;
	}
	
	// Update is called once per frame
	
	private int itemId;
	
	void Update () {
	    // Closing only reacts while the preview sprite is visible.
	    if (transform.renderer.enabled && Input.GetMouseButtonUp(0) || transform.renderer.enabled && Input.GetKeyDown (KeyCode.Escape)) {
	        transform.renderer.enabled = false;
	        transform.FindChild("bg").renderer.enabled = false;
	        
	        // ShopView.Update treats Escape as an exit unless prevShowing is true. Clearing the
	        // flag a frame later stops the same key press from also closing the shop.
	        StartCoroutine(waitFrame());
	        // Ids below 3 are music previews. Closing one of them brings back the tavern theme
	        // that show replaced.
	        if (itemId < 3) {
	            SoundManager.PlayLoopSound(SoundManager.TavernAudio.theme);
	        }
	        
            SpriteUtil.enableUI(true);
        }
	}
	
	public void show(int id, int skin) {
	
	    transform.FindChild("bg").renderer.enabled = true;
        transform.renderer.enabled = true;
        
        tk2dSprite sp = gameObject.GetComponent<tk2dSprite>();
        
        itemId = id;
        
        // Item 1 plays bg1 with preview sprite 01, and any other id below 3 plays bg2 with sprite
        // 00.
        if (id < 3) {
            if (id == 1) {
                sp.SetSprite("bgm_preview01");
                SoundManager.PlayLoopSound(SoundManager.TavernAudio.bg1);
            } else {
                sp.SetSprite("bgm_preview00");
                SoundManager.PlayLoopSound(SoundManager.TavernAudio.bg2);
            }
            
        } else {
            // For skins the sprite name comes from the skin number padded to two digits. For
            // example, skin 7 gives "gameskin_preview07".
            sp.SetSprite("gameskin_preview" + (skin + "").PadLeft(2, '0'));
        }
	}
	
	private IEnumerator waitFrame() {
        yield return 0;
        ShopView.prevShowing = false;
    }
}
