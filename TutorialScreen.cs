/*
 * Tutorial window whose layout is picked by setting usePopup: a true value loads the popup layout,
 * otherwise the full-screen one. Loading goes through fromJSON, which, when the layout has a
 * tipLabel entry, adds that label to the swipe pane, makes a background click fade it out, and
 * fades in. _init then hides the visual button and shifts the tip background and label right. The
 * constructor loads nothing, so usePopup must be set before any other member is used.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class TutorialScreen : UIWindow
{
	private Game m_game;
	private VisualButton m_visualBtn;
	private UIContainer m_tipContainer;
	private UILabel m_tipLabel;
    
	public  TutorialScreen(Game p_game)
	{
		m_game = p_game;
	}
	
	public virtual object usePopup {
		set {
			Hashtable objTable = null;
			if (Boo.Lang.Runtime.RuntimeServices.ToBool (value)) {
				objTable = UIContainer.loadFile ("UIData/TutorialPopup");
			} else {
				objTable = UIContainer.loadFile ("UIData/TutorialScreen");
			}
			fromJSON (objTable, false);
			_init ();
		}
	}
    
    public override void fromJSON (Hashtable p_obj, bool p_isChild)
    {
        base.fromJSON (p_obj, p_isChild);
        if (null != p_obj["tipLabel"]) {
			UILabel tipLabel = UIContainer.createUI(p_obj["tipLabel"] as Hashtable, true, true) as UILabel;
			(getView("swipePane") as UISwipePane).addElement(tipLabel);
			refreshPosition();
			(getView("background") as UIButton).addClickCallback(fadePopup);
			m_tipLabel = tipLabel;
			fadeIn();
		}
    }
	
	private void fadePopup(UIButton p_button)
	{
		UIContainer background = getView("background") as UIContainer;
		Hash tweenParams = new Hash();
		tweenParams.Add("target", TargetVar.alpha);
		tweenParams.Add("value", 0f);
		// Fades the background's alpha to zero over 0.25 seconds, then hidePopup makes it
		// invisible.
		background.tweenTo (0.25f, 0, new UnityScript.Lang.Array(new Hash[] { tweenParams }), hidePopup);
	}
	
	private void hidePopup()
	{
		UIContainer background = getView("background") as UIContainer;
		background.visible = false;
	}
	
	public virtual void showVisualBtn (bool p_visible)
	{
		m_visualBtn.visible = p_visible;
	}
	
	public virtual UIContainer tipContainer {
		get {
			return m_tipContainer;
		}
	}
	
	public virtual UILabel tipLabel {
		get {
			return m_tipLabel;
		}
	}
	
	private void _init()
	{
		m_visualBtn = getView("visualBtn") as VisualButton;
		m_visualBtn.visible = false;
		
		m_tipContainer = getView("tipBackground");
		m_tipContainer.x += 53.3333f;

		// Keeps the label created from the tipLabel entry; the 53.3333 shift applies to whichever
		// label is kept.
		if(m_tipLabel ==null) m_tipLabel = getView("tipLabel") as UILabel;
		m_tipLabel.x += 53.3333f;
	}
}
