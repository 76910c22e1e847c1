/*
 * Plays the level-up effect at the player: a flash clip, twelve sparkles flying outward in a ring,
 * a text clip and a sound, optionally pausing the game until the flash ends. Sparkles come from a
 * pool that only grows; one whose renderer is off is free, and onStarFxComplete frees it again.
 * When the flash completes, the player's level up is finished, the effect is deactivated and play
 * resumes.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class LevelUpEffect : MonoBehaviour
{
	public Transform levelUp;

	private Queue<Transform> starsQueue = new Queue<Transform>();


	// Use this for initialization
	void Start () 
	{	
	}

	public Transform getSparkleFromQueue()
	{
		Transform ret = null;
		foreach (Transform star in starsQueue)
		{
			// Destroyed entries test false and are skipped but stay in the queue.
			if (star && !star.renderer.enabled)
			{
				ret = star;
				break;
			}
		}
		
		if (ret == null)
		{
			ret = Instantiate(levelUp) as Transform;
			starsQueue.Enqueue(ret);
        }
		
		return ret;
	}

	public void show()
	{
        if (Game.PauseOnLevelUp)
        {
            Game.pause = true;
            SpriteUtil.enableUI(false);
        }

		Vector3 pos = Game.getPlayerPos();	
        pos.z += 0.01f;

        transform.gameObject.SetActive(true);
        transform.position = pos;

        // Sparkles and text sit 0.2 lower in z than the flash itself.
        pos.z -= 0.2f;

        //// do star effect
        tk2dSpriteAnimator anim = GetComponent<tk2dSpriteAnimator>();  
        anim.AnimationCompleted = this.onLevelFxComplete;
        anim.Play("flash");

        for (var i = 0; i < 12; i++)
        {
			Transform spark = this.getSparkleFromQueue();
			spark.position = pos;
			spark.renderer.enabled = true;

			anim = spark.GetComponent<tk2dSpriteAnimator>();
            anim.AnimationCompleted = this.onStarFxComplete;
			anim.PlayFromFrame("star", 0);

			tk2dSprite spr = spark.GetComponent<tk2dSprite>();
            spr.scale = new Vector3(2, 2, 1);
			
			// Steps of 30 degrees over 12 sparkles close the ring; i = 0 flies 3 units straight up
			// and i = 3 flies 3 units right.
			float angle = Mathf.Deg2Rad * i * 30;
			float y = 3 * Mathf.Cos(angle);
			float x = 3 * Mathf.Sin(angle);
			LeanTween.move(spark.gameObject, new Vector3(pos.x + x, pos.y + y, pos.z), 0.75f);
		}

        
        Transform txt = this.transform.FindChild("text");
        txt.position = pos;
        txt.GetComponent<tk2dSpriteAnimator>().Play("text");


        // do sound
        SoundManager.PlaySound(SoundManager.GameAudio.levelUp);          
	}

    void onStarFxComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        arg1.renderer.enabled = false;
    }

    void onLevelFxComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        // player level up
        PlayerManager.Instance.playerLevelUpFinish();

        this.gameObject.SetActive(false);

        if (Game.PauseOnLevelUp)
        {
            Game.pause = false;
            SpriteUtil.enableUI(true);
        }
    }
}
