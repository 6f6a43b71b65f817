/*
 * A one-button error window. The main constructor loads the layout, stores title and message,
 * fills the labels and fades in. The p_canRemove overload adds a dispose handler to button2, and
 * the p_btnDock overload also docks that button. addCloseFunction replaces button2's handlers with
 * a caller function, followed by dispose unless autoclose is turned off. After dispose, isRemoved
 * returns true so holders of the popup can tell it is gone.
 */
using System;

[System.Serializable]
public class ErrorPopup : UIWindow
{
	
	// Variable(s)
	private bool m_isRemoved;
	private Game m_game;
	private string m_errorMessage;
	private string m_errorTitle;
	
	// ---------------------------------------------------------------------------------------------------------
	
	public ErrorPopup(Game p_game, string p_errorTitle, string p_errorMessage) {
		parseFile("UIData/ErrorPopup");
		
		m_game			= p_game;
		name			= "errorPopup";
		
		m_errorMessage	= p_errorMessage;
		m_errorTitle	= p_errorTitle;
		// Stays false until dispose sets it.
		m_isRemoved		= false;
		_setupLocal();
		
		fadeIn();
	}
	
	public ErrorPopup(Game p_game, string p_errorTitle, string p_errorMessage, bool p_canRemove) : this(p_game, p_errorTitle, p_errorMessage) {
		// Without p_canRemove, button2 has no handler until addCloseFunction is called.
		if (p_canRemove) 
			_addListener();
	}
	
	public ErrorPopup(Game p_game, string p_errorTitle, string p_errorMessage, bool p_canRemove, string p_btnDock) : this(p_game, p_errorTitle, p_errorMessage, p_canRemove) {
		(this.getView("button2") as UIButton).dock = p_btnDock;
	}
	
	public virtual void _addListener() {	
		(this.getView("button2") as UIButton).addClickCallback(dispose);
		
		(this.getView("screenBackground") as UIButton).addClickCallback(doNothing);
	}
	
	public virtual void setButtonText(string text) {
		(this.getView("button2label")	as UILabel).text = text;
	}
	
	public override void update() {
		base.update();
	}
	
	private void _setupLocal() {
		x = x + UIElement.s_fixedX / UIElement.s_screenXFactor;
		(getView("ErrorTitle")	as UILabel).text = m_errorTitle;
		(getView("ErrorMessage")	as UILabel).text = m_errorMessage;
	}
	
	public virtual void setButtonDock(string p_dock) {
		(this.getView("button2") as UIButton).dock = p_dock;
	}
	
	public virtual void setText(string p_title, string p_message) {
		m_errorTitle = p_title;
		m_errorMessage = p_message;
		// The labels are refreshed with the new texts.
		(getView("ErrorTitle")	as UILabel).text = m_errorTitle;
		(getView("ErrorMessage")	as UILabel).text = m_errorMessage;
	}
	
	public virtual void addCloseFunction(Boo.Lang.ICallable p_function) {
		// Confirm button
		UIButton confirmBtn = this.getView("button2") as UIButton;
		// Wiping first keeps a dispose handler added by the constructor from running beside the
		// new one.
		confirmBtn.wipeCallbacks();
		confirmBtn.addClickCallback	(p_function);
		confirmBtn.addClickCallback	(dispose);
		// Cancel button
		(this.getView("screenBackground") as UIButton).addClickCallback	(doNothing);
	}
	

	
	public virtual void addCloseFunction(Boo.Lang.ICallable p_function, bool p_autoclose) {
		// Confirm button
		UIButton confirmBtn = this.getView("button2") as UIButton;
		confirmBtn.wipeCallbacks();
		confirmBtn.addClickCallback	(p_function);
		// With p_autoclose false the popup stays open after the click, and the caller must dispose
		// it.
		if (p_autoclose)
			confirmBtn.addClickCallback	(dispose);
		// Cancel button
		(this.getView("screenBackground") as UIButton).addClickCallback	(doNothing);
	}
	
	public virtual void doNothing() {
	}
	
	public virtual bool isRemoved() {
		return m_isRemoved;
	}
	
	public override void dispose() {
		base.dispose(true, true);
		
		m_game			= null;
		m_errorMessage	= null;
		m_errorTitle	= null;
		
		// Set after the references are released, so isRemoved reports true only once dispose has
		// run.
		m_isRemoved		= true;
	}
}
