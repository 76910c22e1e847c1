using UnityEngine;

// the level background: 0..7 one a ten levels, 8 for the advanced levels (PlayerManager.playerLevelUpFinish)
public class BgView : MonoBehaviour {
	public void updateBG(int bg) {
		GetComponent<tk2dSprite>().SetSprite("bg_level" + bg.ToString().PadLeft(2, '0'));
	}
}
