public class Boss5Mud : AbstractBehavior
{
    private int lifeSpan = 180;

    public override void onUpdate()
    {
        base.onUpdate();

        if (--this.lifeSpan == 0)
        {
            UnityEngine.Transform transform = base.transform.FindChild("mud1");
            transform.GetComponent<tk2dSpriteAnimator>().Play("mudworm");
            transform.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this.destroy;
            transform = base.transform.FindChild("mud2");
            transform.GetComponent<tk2dSpriteAnimator>().Play("mudworm");
        }
    }

    private void destroy(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public override void pause()
    {
        base.pause();
        UnityEngine.Transform transform = base.transform.FindChild("mud1");
        transform.GetComponent<tk2dSpriteAnimator>().Pause();
        transform = base.transform.FindChild("mud2");
        transform.GetComponent<tk2dSpriteAnimator>().Pause();
    }

    public override void unpause()
    {
        base.unpause();
        UnityEngine.Transform transform = base.transform.FindChild("mud1");
        transform.GetComponent<tk2dSpriteAnimator>().Resume();
        transform = base.transform.FindChild("mud2");
        transform.GetComponent<tk2dSpriteAnimator>().Resume();
    }
}
