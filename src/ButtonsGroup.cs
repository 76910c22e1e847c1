/*
 * Runs the options screen. onStart reads the pause-on-level-up flag, sound, controls and skin from
 * PrefsManager, and maps the current locale to a small integer index. initTexts then writes a
 * localized label for every button and caption. Each click method cycles one index, stores or
 * applies it, refreshes that button's label and plays a blip. The language index is only written
 * back to the locale in clickExit, which onUpdate calls on Escape before the title scene loads. So
 * until then, a new language changes only the language button's label.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonsGroup : AbstractView {
    private static Dictionary<string, int> ln;
	
    /// <summary>
    /// Each current* field is a 1-based option index appended to a locale key. For example,
    /// currentSound 2 makes the label key "btn_sound_opt2", so the indices must stay within the
    /// keys that exist.
    /// </summary>
    private int currentControls = 1;
    private int currentLevEffect = 1;
    private int currentSound = 1;
    private int currentLang = 1;
    private int currentSkin = 1;
	public override void onStart () {
        base.onStart();
	
        ScreenManager.alignTopLeft( this.transform.FindChild("btnExit") );
        // A level-up pause maps to option 1 and no pause maps to option 2. clickLevel toggles and
        // converts back the same way.
        currentLevEffect = Game.PauseOnLevelUp ? 1 : 2;
        
        
        currentSound =  PrefsManager.getSound();
        currentControls = PrefsManager.getControls();
        currentSkin = PrefsManager.getSkin();
        
		// The index order differs from the case order: EN 1, FR 2, IT 3, GE 4, SP 5, PT 6.
		// clickExit must use the same mapping. A locale not listed keeps the field's initial value
		// of 1.
		switch (locale.CurrentLocale) {
			case Locale.EN:
				currentLang =  1;
				break;
			case Locale.FR:
				currentLang =  2;
				break;
			case Locale.GE:
				currentLang =  4;
				break;
			case Locale.IT:
				currentLang =  3;
				break;
			case Locale.SP:
				currentLang =  5;
				break;
			case Locale.PT:
				currentLang =  6;
				break;
		} 
        initTexts();
	}
	
    private void initTexts() {
        updateTextForTransform(this.transform.FindChild("btnControls"), "label", locale.textByKey("btn_controls_opt" + currentControls));
        updateTextForTransform(this.transform.FindChild("btnCredits"), "label", locale.textByKey("btn_credits"));
        updateTextForTransform(this.transform.FindChild("btnIntro"), "label", locale.textByKey("btn_intro"));
        updateTextForTransform(this.transform.FindChild("btnLang"), "label", locale.textByKey("btn_lang_opt" + currentLang));
        updateTextForTransform(this.transform.FindChild("btnLevel"), "label", locale.textByKey("btn_level_opt" + currentLevEffect));
        // The stored scanline value, "yes" or "no", is used directly as the locale key for the
        // label.
        updateTextForTransform(this.transform.FindChild("btnSkanlines"), "label", locale.textByKey(PrefsManager.getScanline()));
        
        // The skin button shows the tailor-shop item name for the current skin id, not a
        // "btn_skin_opt" key.
        updateTextForTransform(this.transform.FindChild("btnSkin"), "label", getSkinName());
        updateTextForTransform(this.transform.FindChild("btnSound"), "label", locale.textByKey("btn_sound_opt" + currentSound));
        
        
        updateTextForTransform(GameObject.Find("labels").transform, "lblControls", locale.textByKey("btn_controls"));
        updateTextForTransform(GameObject.Find("labels").transform, "lblLanguage", locale.textByKey("btn_lang"));
        updateTextForTransform(GameObject.Find("labels").transform, "lblLevel", locale.textByKey("btn_level"));
        updateTextForTransform(GameObject.Find("labels").transform, "lblSkanlines", locale.textByKey("btn_skanlines"));
        updateTextForTransform(GameObject.Find("labels").transform, "lblSkin", locale.textByKey("btn_skin"));
        updateTextForTransform(GameObject.Find("labels").transform, "lblSound", locale.textByKey("btn_sound"));        
    }
     
     
    private void clickControls() {
        // Controls toggle between 1 and 2 and are saved at once, unlike the language choice.
        currentControls = currentControls == 1 ? 2 : 1;
        
        PrefsManager.saveControls(currentControls);
        
        updateTextForTransform(this.transform.FindChild("btnControls"), "label", locale.textByKey("btn_controls_opt" + currentControls));
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().fameBlip);
        
    }
    
    private void clickLevel() {
        
        // This setting goes straight into Game.PauseOnLevelUp. It is not saved through
        // PrefsManager here.
        currentLevEffect = currentLevEffect == 1 ? 2 : 1;
        
        Game.PauseOnLevelUp = currentLevEffect == 1;
        
        updateTextForTransform(this.transform.FindChild("btnLevel"), "label", locale.textByKey("btn_level_opt" + currentLevEffect));
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().fameBlip);
        
    }
	
	private void clickSkin() {
        int prev = currentSkin;
        // Walks forward from the current skin through the tailor items 3..14 until it reaches one
        // that is sold. The loop index and currentSkin advance together, so each matched item
        // leads to a match on the next pass. For example, with currentSkin 5, skins 6 and 7 unsold
        // and 8 sold, it goes 5→6→7→8 and breaks at 8. Going past 14 wraps currentSkin to 3, and
        // the loop then ends.
        for (int i = 3; i <= 14; i++) {
            Item item = GameModel.GetInstance().tavern.getItemById(i, ShopView.SHOP_TAYLOR + "");
            if (item.id == currentSkin) {
                currentSkin++;
                Item next = GameModel.GetInstance().tavern.getItemById(currentSkin, ShopView.SHOP_TAYLOR + "");
                if (next != null && next.sold) {
                    break;
                }
                if (currentSkin == 15) {
                    currentSkin = 3;
                }
            }
        }
        // If no step was taken, for instance because the current skin is not among ids 3..14, the
        // choice falls back to skin 3.
        if (prev == currentSkin) {
            currentSkin = 3;
        }
        
        

        
        Item skin = tavern().getItemById(currentSkin, ShopView.SHOP_TAYLOR + "");
        
        // The chosen skin is applied to the game at once, and the label reads the name of that
        // item.
        Game.Skin = currentSkin;
        
        updateTextForTransform(this.transform.FindChild("btnSkin"), "label", skin.getName(ShopView.SHOP_TAYLOR));

        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().fameBlip);
    }
    
    
    /// <summary>
    /// Shorthand for the singleton GameModel's tavern, which holds the shop item lists.
    /// </summary>
    private static TavernModel tavern() {
        return GameModel.GetInstance().tavern;
    }
    private string getSkinName() {
        Item skin = tavern().getItemById(currentSkin, ShopView.SHOP_TAYLOR + "");
        return skin.getName(ShopView.SHOP_TAYLOR);
    }
    
    private void clickSkanline() {
        // Flips the stored scanline flag between "no" and "yes", then rereads it for the label.
        PrefsManager.saveScanline(PrefsManager.getScanline() == "no" ? "yes" : "no");
        
        updateTextForTransform(this.transform.FindChild("btnSkanlines"), "label", locale.textByKey(PrefsManager.getScanline()));
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().fameBlip);
    }
    
    private void clickSound() {
        // Sound toggles between 1 and 2, and the new index is passed to SoundManager.setMute. The
        // blip is played before that call, so it follows the previous mute state.
        currentSound = currentSound == 1 ? 2 : 1;
        updateTextForTransform(this.transform.FindChild("btnSound"), "label", locale.textByKey("btn_sound_opt" + currentSound));
        
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().fameBlip);
        SoundManager.setMute(currentSound);
    }
    
    private void clickLang() {
        // Cycles 1..6 and wraps to 1, matching the six locales mapped in onStart and clickExit.
        currentLang++;
        if (currentLang > 6) {
            currentLang = 1;
        }
        updateTextForTransform(this.transform.FindChild("btnLang"), "label", locale.textByKey("btn_lang_opt" + currentLang));
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().fameBlip);
    }
    
    private void clickCredits() {
        ScreenManager.loadScene(ScreenManager.CREDITS);
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().menuSelect);
    }
    
    private void clickIntro() {
        ScreenManager.loadScene(ScreenManager.INTRO);
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().menuSelect);
    }

	public override void onUpdate () {
        
        base.onUpdate();
        if (Input.GetKeyDown (KeyCode.Escape)) {
            clickExit();
        }
	}
	
	private void clickExit() {
		// This reverses the onStart mapping, so the chosen language takes effect only when leaving
		// the screen.
		switch (currentLang) {
			case 1:
			    locale.CurrentLocale = Locale.EN;
			    break;
			case 2:
			    locale.CurrentLocale = Locale.FR;
			    break;
			case 4:
			    locale.CurrentLocale = Locale.GE;
			    break;
			case 3:
			    locale.CurrentLocale = Locale.IT;
			    break;
			case 5:
			    locale.CurrentLocale = Locale.SP;
			    break;
			case 6:
			    locale.CurrentLocale = Locale.PT;
			    break;
		}
		
		ScreenManager.loadScene(ScreenManager.TITLE);
        SoundManager.PlaySound(FindObjectOfType<OptionsAudio>().fameBlip);
	}
    
    
    private void clickDebug() {
        GameModel.GetInstance().player.debitFM(10000);
    }
    
    private void clickDebug2() {
        // Clears every stored PlayerPrefs key.
        PlayerPrefs.DeleteAll();
    }
}
