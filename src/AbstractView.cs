/*
 * Base for UI views: Unity's Start and Update forward to the overridable onStart and onUpdate, and
 * helpers find a named child transform and change its text, sprite, button icon, visibility or
 * local position. The game model is fetched from its singleton on each access, while the quest
 * model is cached once in onStart.
 */
using UnityEngine;

public class AbstractView : MonoBehaviour 
{
    protected Locale locale
    {
        get
        {
            return GameModel.GetInstance().locale;
        }
    }

    protected GameModel game
    {
        get
        {
            return GameModel.GetInstance();
        }
    }

    /// <summary>
    /// Null until onStart runs, so an override of onStart must call the base before reading it.
    /// </summary>
    protected QuestModel quests;
	/**
	 * will call at Start method function
	 */	
	public virtual void onStart() 
	{
        quests = GameModel.GetInstance().quest;
	}
	
	private void Start() 
	{
		this.onStart();
	}
	
	public virtual void onUpdate() {}
	
	private void Update() 
	{
		onUpdate();
	}
    protected void visible(string child, bool shown)
    {
        // Only the child's renderer is toggled; the object stays active and keeps updating.
        this.transform.FindChild(child).renderer.enabled = shown;
    }

    protected void updateText(string textname, string newvalue)
    {
        Transform objText = this.transform.FindChild(textname);
        tk2dTextMesh txt = objText.GetComponent<tk2dTextMesh>();
        txt.text = newvalue;
    }

    protected void updateTextForTransform(Transform trans, string textname, string newvalue) 
    {
        Transform objText = trans.FindChild(textname);
        tk2dTextMesh txt = objText.GetComponent<tk2dTextMesh>();
        txt.text = newvalue;
    }

    protected void updateImage(string imgname, string newvalue)
    {
        Transform obj = this.transform.FindChild(imgname);
        tk2dSprite sp = obj.GetComponent<tk2dSprite>();
        sp.SetSprite(newvalue);
    }

    protected void updateImageForTransform(Transform trans, string imgname, string newvalue) 
    {
        Transform obj = trans.FindChild(imgname);
        tk2dSprite sp = obj.GetComponent<tk2dSprite>();
        sp.SetSprite(newvalue);
    }

    protected void updateButtonIcon(string btnName, string icon)
    {

        Transform obj = this.transform.FindChild(btnName);
        // The icon lives on the button's ButtonGraphic child, not on the button itself.
        tk2dSlicedSprite sp = obj.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>();
        sp.SetSprite(icon);
    }

    protected void setXY(string name, float x, float y)
    {
        Transform obj = this.transform.FindChild(name);
        // Only x and y are replaced; the child's local z is kept.
        Vector3 position = obj.localPosition;
        position.x = x;
        position.y = y;
        obj.localPosition = position;
    }

}
