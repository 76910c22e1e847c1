/*
 * Runs the boss-defeated screen on a frame countdown: show pauses the game, hides the UI, starts
 * the portrait, message and victory sound, and sets the timer to 240. Update decrements it,
 * awarding a bonus at 30, sending portrait and message out at 25, and at 0 closing the screen,
 * dissolving every boss and resuming play.
 */
using UnityEngine;

public class BossDieSequence : MonoBehaviour 
{
	private Transform portrait;
	private Transform message;
	
	/// <summary>
	/// At -1 the timer only goes lower until show runs, so no step fires before then.
	/// </summary>
	private int timer = -1;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
        timer--;
        if (timer == 25)
        {
			this.portrait.GetComponent<BossDiePortrait>().hide();
			this.message.GetComponent<BossDieMessage>().hide();
        }
        else if (timer == 0)
        {
            this.transform.FindChild("bonus").renderer.enabled = false;
			this.portrait.GetComponent<BossDiePortrait>().stop();
			this.hideMessage();
		} 
		else if (timer == 30 && !GameModel.GetInstance().questManager.damagedInBossAttack && !Game.isBossRush)
		{
			// Reached only when the player took no damage in the boss fight and it is not boss
			// rush; the bonus adds 10000 points.
			this.transform.FindChild("bonus").renderer.enabled = true;
			GameModel.GetInstance().player.addScore(10000);
            SoundManager.PlaySound(SoundManager.GameAudio.shopBuy);
		}
	}
	
	public void show()
	{
        SpriteUtil.enableUI(false);
        Game.pause = true;
		portrait = this.transform.FindChild("portrait");
		message = this.transform.FindChild("message");
		this.message.GetComponent<BossDieMessage>().show();
		this.portrait.GetComponent<BossDiePortrait>().show();
		
		timer = 240;
        this.transform.FindChild("bonus").renderer.enabled = false;

        // do sound
        SoundManager.StopBgSound();
        SoundManager.PlaySound(SoundManager.GameAudio.bossDefeated, 1); 
	}

	private void hideMessage()
	{
		this.gameObject.SetActive(false);

        AbstractBossBehaviour[] bosses = (AbstractBossBehaviour[]) GameObject.FindObjectsOfType(typeof(AbstractBossBehaviour));
        foreach (AbstractBossBehaviour boss in bosses)
        {
			boss.dissolve();
        }

        SoundManager.GameAudio.playBG();
        SpriteUtil.enableUI(true);
        Game.pause = false;
	}
}
