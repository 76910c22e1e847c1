using UnityEngine;

public class ArmorDebris : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	    // The knight's debris fades out over 0.5 s after a 0.5 s delay.
	    if (Game.player == "knight") 
		{
			LeanTween.alpha(gameObject, 0, 0.5f).setSprite(GetComponent<tk2dSprite>()).setDelay(0.5f);
		}	

        if (Game.player == "wizard")
        {
            GetComponent<tk2dSpriteAnimator>().Play("armor_wizard");
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	    // Debris is removed once it falls below y -4.
	    if (transform.position.y < -4)

	        Destroy(gameObject);
	}
}
