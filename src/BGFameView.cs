using UnityEngine;

// the fame background of the game-over popup ("bg_fame"): fades in when GameOverView shows the fame points
public class BGFameView : MonoBehaviour {
	public void show() {
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		sprite.color = new Color(1f, 1f, 1f, 0f);
		LeanTween.alpha(gameObject, 1f, 0.5f).setSprite(sprite);
	}
}
