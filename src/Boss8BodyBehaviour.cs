/*
 * Dragon body that descends until it reaches y 1.28, then roars and calls the head's init once;
 * zeroing direction.y stops it repeating.
 */
using UnityEngine;

public class Boss8BodyBehaviour : ShotBehaviour
{
	public override void onStart ()
    {         
        base.onStart();
		bottom = 1.28f;
    }
	
	public override void onUpdate ()
    {
		base.onUpdate();
		if(transform.position.y <= bottom && direction.y != 0)
		{
			SoundManager.PlaySound(SoundManager.GameAudio.dragonRoar);
			direction.y = 0;		
			(FindObjectOfType(typeof(Boss8Behaviour)) as Boss8Behaviour).init();
		}
    }
}
