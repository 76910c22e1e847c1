/*
 * Plays the defeated boss's text clip, freezes it on an animation event, and on hide resumes it,
 * levels the player up and sprays blood across the message.
 */
using UnityEngine;

public class BossDieMessage : MonoBehaviour
{
	public BossDieMessage()
	{
	}
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	public void show()
	{
		// E.g. level 20 selects the clip boss2_text.
		int bossIndex = Mathf.RoundToInt(Game.level / 10);
		this.transform.GetComponent<tk2dSpriteAnimator>().Play("boss" + bossIndex + "_text");
		this.transform.GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered = this.pauseTextAnimation;
	}
	
	private void pauseTextAnimation (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{
		arg1.Pause();
	}

    public void hide()
    {
		PlayerManager.Instance.playerLevelUp();
        this.transform.GetComponent<tk2dSpriteAnimator>().Resume();

		Vector3 pos = transform.position;
		pos.x -= 1.5f;
		// Twenty blood effects spaced 0.15 apart span from 1.35 left to 1.5 right of the message.
		for (var i = 0; i < 20; i++) 
		{
			pos.x += 0.15f;
			Instantiate(EffectsContainer.Instance.blood, pos, Quaternion.identity);
		}
    }
	
}
