/// <summary>
/// Removes a mud effect after 180 updates: both child animators play "mudworm", and the object is
/// destroyed when mud1's clip ends, taking mud2 with it as a child. Pause and unpause are forwarded
/// to both child animators.
/// </summary>
public class Boss5Mud : AbstractBehavior
{
    private int lifeSpan = 180;

    public override void onUpdate()
    {
        base.onUpdate();

        // Hits zero once; later frames go negative and do not trigger again.
        if (--this.lifeSpan == 0)
        {
            UnityEngine.Transform mud = base.transform.FindChild("mud1");
            mud.GetComponent<tk2dSpriteAnimator>().Play("mudworm");
            // Only mud1's completion is hooked, so mud2's clip plays until the object is
            // destroyed.
            mud.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this.destroy;
            mud = base.transform.FindChild("mud2");
            mud.GetComponent<tk2dSpriteAnimator>().Play("mudworm");
        }
    }

    private void destroy(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public override void pause()
    {
        base.pause();
        UnityEngine.Transform mud = base.transform.FindChild("mud1");
        mud.GetComponent<tk2dSpriteAnimator>().Pause();
        mud = base.transform.FindChild("mud2");
        mud.GetComponent<tk2dSpriteAnimator>().Pause();
    }

    public override void unpause()
    {
        base.unpause();
        UnityEngine.Transform mud = base.transform.FindChild("mud1");
        mud.GetComponent<tk2dSpriteAnimator>().Resume();
        mud = base.transform.FindChild("mud2");
        mud.GetComponent<tk2dSpriteAnimator>().Resume();
    }
}
