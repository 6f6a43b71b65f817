/*
 * Shows a popup from the BasePopup layout with a message and one close button, and disposes itself
 * when that button is clicked. The constructor parses the layout and then binds the views in
 * _setupLocal, so setContent, setButton and addCallback work only after construction. setContent
 * writes to the label beside the icon or to the full-width label, depending on m_showIcon.
 */
using System;
using Boo.Lang;

[Serializable]
public class BasePopup : UIWindow
{
	protected bool m_showIcon;
	protected Game m_game;
	
	protected UIButton m_closeButton;
	protected UILabel m_closeLabel;
	protected UILabel m_contentLabel;
	protected UILabel m_wholeLineLabel;
	protected UIImage m_iconImage;

	public BasePopup (Game p_game)
	{
		m_showIcon = true;
		m_game = p_game;
		
		parseFile("UIData/BasePopup");
		_setupLocal();
	}
	
	protected virtual void _setupLocal ()
	{
		UIButton bg = getView("background") as UIButton;
		// Registering doNothing gives the background a click handler that runs no code.
		bg.addClickCallback(new ClickCallable(doNothing));
		
		m_iconImage = getView ("iconImage") as UIImage;
		
		m_contentLabel = getView("contentLabel") as UILabel;
		m_wholeLineLabel = getView("wholeLineLabel") as UILabel;
		
		m_closeButton = getView("closeButton") as UIButton;
		m_closeButton.addClickCallback (new ClickCallable(dispose));
		
		m_closeLabel = getView("closeLabel") as UILabel;
	}
	
	public virtual void setContent (string content)
	{
		// m_showIcon is true from the constructor, so text goes to the label beside the icon
		// unless it is set false before this call.
		if(m_showIcon){
			m_contentLabel.text =content;
		}else{
			m_wholeLineLabel.text = content;
		}
			
	}

	public virtual void setButton (string buttonText)
	{
		m_closeLabel.text = buttonText;
	}
	
	
	public virtual void addCallback (ICallable p_callback)
	{
		// wipeCallbacks also drops the dispose handler bound in _setupLocal, so dispose is added
		// back after p_callback.
		m_closeButton.wipeCallbacks();
		m_closeButton.addClickCallback (p_callback);
		m_closeButton.addClickCallback (new ClickCallable(dispose));
	}
	
	protected virtual void doNothing ()
	{
	}
	
	public override void dispose ()
	{
		base.dispose(true, true);
		
		m_game = null;
		m_closeButton = null;
		m_closeLabel = null;
		m_iconImage = null;
		m_contentLabel = null;
		m_wholeLineLabel = null;
	}
}
