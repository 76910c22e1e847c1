/*
 * Shows one of the four tavern shops (bard, gravedigger, barkeep, tailor) as a popup. showShop
 * activates the matching shop child and clones one slot per item from the TavernModel list into a
 * grid. It then selects item 1. clickSlot tracks the selected item and sets the buy or equip
 * button. buy charges fame points with creditFM and hands the item to a handler for its shop. The
 * bard shop goes through in-app purchase instead. exit destroys the cloned slots and returns to
 * the tavern, so each showShop must be paired with an exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopView : AbstractView {
	
	public Transform tavern;
	public Transform slot;
	public Transform cursor;
	private int currentShop;
	private Item selectedItem;
	/// <summary>
	/// Shop ids are also the suffixes of the "shopN" child names and the keys for the tavern item
	/// lists.
	/// </summary>
	public const int SHOP_BARD = 1;
	public const int SHOP_GRAVEDIGGER = 2;
	public const int SHOP_BARKEEP = 3;
	public const int SHOP_TAYLOR = 4;
	private PlayerModel player;
	Transform shop;
	Transform content;
	tk2dUIScrollableArea scroll;
	public Transform arrowUp;
	public Transform arrowDown;
	/// <summary>
	/// This is false while showShop selects the first slot, so opening a shop makes no selection
	/// sound.
	/// </summary>
	private bool playSound;
	
	/// <summary>
	/// Preview sets this flag while a preview is open. It stops Escape from closing the shop at the
	/// same moment.
	/// </summary>
	public static bool prevShowing = false;
	
	
	
	public override void onStart() {
		base.onStart ();
		player = GameModel.GetInstance().player;
	}
	
	private void setButtonLabel(string btnName, string txt) {
		Transform btnTrans = shop.FindChild(btnName);
		if (btnTrans) { // some shops lack this button
            Transform labelTrans = btnTrans.FindChild("buttonLabel");
            tk2dTextMesh lbl = labelTrans.GetComponent<tk2dTextMesh>();
            lbl.text = txt;
            // Smaller fonts get a 2.5 label scale, and the rest get 3.5.
            if (locale.isSmallFont()) {
                lbl.scale = new Vector3(2.5f, 2.5f, 1);
            } else {
                lbl.scale = new Vector3(3.5f, 3.5f, 1);  
            }
        }
	}
	
	
	
	public void showShop(int s) {
	    // The arrows are activated but left unrendered. Update turns them on from the scroll value
	    // for the shops that scroll.
	    arrowUp.gameObject.SetActive(true);
	    arrowDown.gameObject.SetActive(true);
	    arrowUp.renderer.enabled = false;
	    arrowDown.renderer.enabled = false;
	
	    shop = transform.FindChild("shop" + s);
	    scroll = shop.FindChild("ScrollableArea").GetComponent<tk2dUIScrollableArea>();
	    if (s == SHOP_TAYLOR) {
	        setButtonLabel("btnEquip",  locale.textByKey("equip"));
	    } else {
	        setButtonLabel("btnEquip",  locale.textByKey("buy"));
	    }
	    
	    
	    setButtonLabel("btnPreview",    locale.textByKey("preview"));
	    content = shop.FindChild("ScrollableArea").FindChild("Content");
	    
	    // The cursor is moved under the current shop's content, so it scrolls with the slots.
	    cursor.parent = content;
	    
	    scroll.Value = 0;

		// Only the requested shop child stays active, and its items are built here.
		for (int i = 1; i <= SHOP_TAYLOR; i++) {
			transform.FindChild("shop" + i).gameObject.SetActive( i == s );
			if (i == s) {
				showItems(s);				
			}
		}
		
		currentShop = s;
		playSound = false;
		
		// Selecting item 1 relies on every shop having an item with id 1. It also sets
		// selectedItem before any buy.
		clickSlot( content.FindChild("item1").GetComponent<tk2dUIItem >() );
		
		updateText("lblTitle", locale.textByKey("shop" + s));
		
		iTween.ScaleFrom(gameObject, Vector3.zero, 0.3f);
	}
	
	private void showItems( int s ) {
	    // Only the shelf's z is kept as a starting depth. x and y are computed from each item id.
	    Vector3 basePos = content.FindChild("shelf").position;
		
		List<Item> items = GameModel.GetInstance().tavern.getList( s + "" );
		
		foreach(Item item in items) {
            // Slots sit in four columns 1.5 apart and rows 1.7 apart. For example, id 6 gives
            // column 1 and row 1, so x = -3.8 + 1.5 = -2.3 and y = 1.8 - 1.7 = 0.1.
            basePos.x = -3.8f + (item.id - 1) % 4 * 1.5f;
            basePos.y = 1.8f - Mathf.Floor((item.id - 1) / 4f) * 1.7f;
            // Each slot is 0.01 nearer in z than the one before, so later slots draw in front.
            basePos.z -= 0.01f;
            Transform clone = Instantiate(slot, basePos, Quaternion.identity) as Transform;
            clone.parent = content;
            // Naming clones "item" + id lets clickSlot's callers, buy and exit find them again by
            // id.
            clone.name = "item" + item.id;
            
            clone.FindChild("new_badge").renderer.enabled = item.isNew && !item.sold;
            
            tk2dSlicedSprite sp = clone.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>();
            
	        if (item.sold) {
                sp.SetSprite("merchant_slot_icon_soldout");
            } else {
                sp.SetSprite(item.icon);
            }
            
            
            clone.gameObject.GetComponent<CustomButton>().item = item;
            
            Transform lblCost = clone.FindChild("lblCost");
            
            // Bard items show their userdata text in place of a fame-point cost, at a smaller
            // scale.
            if (s == SHOP_BARD) {
                if (item.userdata == "280.80 Я́́˳́ˬ.") { // too long, would overlap the slot
                    lblCost.GetComponent<tk2dTextMesh>().text = "..."; 
                } else {
                    lblCost.GetComponent<tk2dTextMesh>().text = item.userdata; 
                }
                lblCost.GetComponent<tk2dTextMesh>().scale = new Vector2(2f, 2f);
            } else {
                lblCost.GetComponent<tk2dTextMesh>().text = item.cost + ""; 
            }
            
            
            // In the tailor shop, the equipped-skin and equipped-music markers are placed 0.1
            // below the slot of the item currently in use. buyTaylorItem later moves them to the
            // cursor, which sits at the same offset.
            if (s == SHOP_TAYLOR) {
                if (item.id == PrefsManager.getSkin()) {
                    Transform marker = content.FindChild("equipped_skin");
                    
                    basePos.y-= 0.1f;
                    marker.position = basePos;
                }
                
                if (item.id == PrefsManager.getBgSound()) {
                    Transform marker = content.FindChild("equipped_music");
                    
                    basePos.y-= 0.1f;
                    marker.position = basePos;
                }
            }
            clone.gameObject.GetComponent<tk2dUIItem>().OnClickUIItem += clickSlot;
                
        }
	}
	
	private void Update() {
	    // Only the tailor and gravedigger shops show scroll arrows. Up appears when the scroll
	    // value is above 0, and down when it is below 1.
	    if (currentShop == SHOP_TAYLOR || currentShop == SHOP_GRAVEDIGGER) {
            if (scroll) {
                arrowUp.renderer.enabled = scroll.Value > 0;
                arrowDown.renderer.enabled = scroll.Value < 1;
            }
        }
	
	    if (Input.GetKeyDown(KeyCode.Escape) && !prevShowing) {
	        exit();
        }
	}
	
	/// <summary>
	/// A disabled button ignores clicks, hides its normal graphic and shows its down-state object
	/// in its place.
	/// </summary>
	private void disableBuyBtn(bool disabled) {
        Transform btnEquip = shop.FindChild("btnEquip");
            
        btnEquip.GetComponent<tk2dUIItem>().enabled = !disabled;
        
        btnEquip.FindChild("ButtonGraphic").renderer.enabled = !disabled;
            
        btnEquip.GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive(disabled);
	}
	
	private void clickSlot(tk2dUIItem btn) {
	    Item item = btn.gameObject.GetComponent<CustomButton>().item;
	    
	    
	    updateText("lblName", item.getName(currentShop));
        updateText("lblDescription", item.getDescription(currentShop));
        
        
        
        // The cursor sits 0.1 below the clicked slot, the same offset the equipped markers use.
        Vector3 p = btn.transform.position;
        p.y-=0.1f;
        cursor.position = p;
        
        selectedItem = item;
        
        
        // Sold tailor items stay clickable so they can be equipped again. Sold items in the other
        // shops get a disabled button.
        if (item.sold) {
            if (currentShop == SHOP_TAYLOR) {
                setButtonLabel("btnEquip",  locale.textByKey("equip")); 
            } else {
                disableBuyBtn(true);
            }
        } else {
            setButtonLabel("btnEquip",  locale.textByKey("buy"));
            disableBuyBtn(false);
           
        }
	    
	    
	    

	    
	    // The button animation is restarted from frame 0 on every selection.
	    tk2dSpriteAnimator animation = shop.FindChild("btnEquip").FindChild("ButtonGraphic").GetComponent<tk2dSpriteAnimator>();
		animation.StopAndResetFrame();
		animation.PlayFrom(0);
		
		if (playSound) {
		    SoundManager.PlaySound(SoundManager.TavernAudio.shopSelect);
	    } else {
	       playSound = true;
	    }
	}
	
	
	
	private void exit() {
        tavern.gameObject.SetActive(true);
        gameObject.SetActive(false);
        SoundManager.PlaySound(SoundManager.TavernAudio.shopExit);
        
        // Slots are destroyed by the names item1..itemN for the list count. This assumes the item
        // ids run from 1 to N without gaps.
        int count = GameModel.GetInstance().tavern.getList(currentShop.ToString()).Count;
        for (int i = 1; i <= count; i++) {
            Destroy(content.FindChild("item" + i).gameObject);
        }
        
        FindObjectOfType<InitFamePoints>().positionInTavern();
        arrowUp.gameObject.SetActive(false);
        arrowDown.gameObject.SetActive(false);
        
        // Leaving the barkeep shop triggers the barkeeper ad.
        if (currentShop == SHOP_BARKEEP) {
             AdManager.showBarkeeperAd();
        }
        
    }
	
	

	
	private void preview() {
	    SpriteUtil.enableUI(false);
	    prevShowing = true;
	    Transform shop = transform.FindChild("shop" + currentShop);
	    // Only the tailor shop has a Preview. The flag and UI lock are set for every shop, and
	    // Preview is what clears them.
	    if (currentShop == SHOP_TAYLOR) {
	        shop.FindChild("preview").GetComponent<Preview>().show(selectedItem.id, selectedItem.skin);
	    }
	}
	
	
	private void buyTaylorItem() {
        setButtonLabel("btnEquip",  locale.textByKey("equip"));
        // Tailor ids 3 and up are skins. Lower ids are background music, which is stored with
        // saveBgSound.
        if (selectedItem.id >= 3) {
            Game.Skin = selectedItem.id;
            
            content.FindChild("equipped_skin").position = cursor.position;
            
            game.achievement.buySkin();
        } else {
            content.FindChild("equipped_music").position = cursor.position;
            
            game.achievement.complete("YOUR_ACHIEVEMENT_ID_BUY_BG_SOUND");
            PrefsManager.saveBgSound(selectedItem.id);
        }
	}
	
	
	private void buyCharacterItem() {
        // Barkeep ids below 6 unlock a character with that id. Ids 6 and 7 unlock modes 1 and 2,
        // and id 8 turns on the dragon scale option.
        if (selectedItem.id < 6) {
            Game.AvailableChar = selectedItem.id + "";
        } else if (selectedItem.id < 8) {
            Game.AvailableMode = (selectedItem.id - 5) + "";
        } else if (selectedItem.id == 8) {
            Game.DragonScale = true;
        }
        
        disableBuyBtn(true);
	}
	
	
	private void buyGraveItem() {
        disableBuyBtn(true);
        PrefsManager.saveGraveItem(selectedItem);
        game.achievement.complete("YOUR_ACHIEVEMENT_ID_TRADE_ADVENTURER");
    }
    
	private void buyBardItem() {
        // Bard purchases go only through InAppManager. No fame points are charged and the slot is
        // not marked sold here.
        InAppManager.buy(selectedItem);
	}
	
	
	private void buy() {
	
	    if (currentShop == SHOP_BARD) {
	        buyBardItem();
	        return;
	    }
	            
        // A sold item costs nothing more. In the tailor shop it is equipped again, and in other
        // shops the click does nothing.
        if (selectedItem.sold) {
            if (currentShop == SHOP_TAYLOR) {
                buyTaylorItem();
                SoundManager.PlaySound(SoundManager.TavernAudio.shopBuy);
            }
            return;
        }
        
        // The item is marked sold and its handler runs only when creditFM succeeds. Otherwise the
        // description shows the can't-afford text.
        if (player.creditFM (selectedItem.cost) ) {
         
            SoundManager.PlaySound(SoundManager.TavernAudio.shopBuy);
            
            // The item is marked sold before its slot and the shop handler are updated, so later
            // clickSlot calls see it as owned.
            selectedItem.setSold();
            Transform shop = transform.FindChild("shop" + currentShop);
            
            Transform soldSlot = shop.FindChild("ScrollableArea").FindChild("Content")
                .FindChild("item" + selectedItem.id);
                
            soldSlot.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>()
                .SetSprite("merchant_slot_icon_soldout");
                
	        soldSlot.FindChild("new_badge").renderer.enabled = false;
	
            
            if (currentShop == SHOP_TAYLOR) {
                buyTaylorItem();
            }
            
            if (currentShop == SHOP_BARKEEP) {
                buyCharacterItem();
            }
            
            if (currentShop == SHOP_GRAVEDIGGER) {
                buyGraveItem();
            }
        } else {
            updateText("lblName", "");
            updateText("lblDescription", locale.textByKey("shop_cant_afford"));
            SoundManager.PlaySound(SoundManager.TavernAudio.hurt);
        }
	}
}
