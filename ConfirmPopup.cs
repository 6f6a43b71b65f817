/*
 * A two-button confirmation dialog built from its UI data file. The constructor finds the labels
 * and buttons, clears the title, fades in and gives the background an empty click handler. The
 * addCallback overloads replace both buttons' handlers with the caller's callbacks followed by
 * dispose, so either button closes the dialog. showImage sets an icon and moves the content label
 * to its right, while the setText overloads and setContent write only the content label.
 */
using UnityEngine;
using System;
using Boo.Lang;

/// <summary>
/// Confirm popup.
/// </summary>
[System.Serializable]
public class ConfirmPopup : UIWindow {
	
	// Variable(s)
	private Game			m_game;
	
	// UI elements
	private UILabel			m_title;
	private UILabel			m_content;
	private UIButton		m_cancel;
	private UIButton		m_confirm;
	private UIImage         m_image;
	
	public ConfirmPopup(Game		p_game) {
		m_game					= p_game;
		
		parseFile("UIData/ConfirmPopup");

		_setupLocal();
		
		fadeIn();
		
		(getView("screenBackground") as UIButton).addClickCallback(doNothing);
	}
	
	private void _setupLocal() {
		m_title				= this.getView("title")				as UILabel;
		m_content			= this.getView("content")			as UILabel;
		m_cancel			= this.getView("cancel")			as UIButton;
		m_confirm			= this.getView("confirm")			as UIButton;
		m_image				= this.getView("renaming")			as UIImage;
		
		m_title.text		= string.Empty;
	}
	
	public virtual void showImage()
	{
		// The icon sits at x 10 when the user has renamings left and at 75 otherwise; the content
		// starts 7 past the icon's right edge, e.g. x 10 and width 40 put it at 57.
		m_image.image="Popup/PopUps_Confirm_RenamingCard";
		if(m_game.user.renaming>0)
		{
			m_image.x=10;
			m_content.x=m_image.x+m_image.width+7;
		}
		else
		{
			m_image.x=75;
			m_content.x=m_image.x+m_image.width+7;
		}
		m_content.alignment=TextAnchor.MiddleLeft;
		m_content.wrap=false;
	}
	
	public virtual void setText(string p_message){
		m_content.text = p_message;
	}
	
	public virtual void setContent(String p_message) {
		m_content.text = p_message;
	}
	
	public virtual void setText(String p_title, String p_message) {
		m_content.text = p_message;
	}
	
	public virtual void setButtonText(String p_confirm, String p_cancel) {
		(this.getView("confirmLabel")	as UILabel).text = p_confirm;
		(this.getView("cancelLanel")	as UILabel).text = p_cancel;
	}
	
	public virtual void addCallback(ICallable p_confirm) {
		// Confirm button
		m_confirm.wipeCallbacks();
		m_confirm.addClickCallback	(p_confirm);
		m_confirm.addClickCallback	(dispose);
		// Cancel button
		m_cancel.wipeCallbacks();
		m_cancel.addClickCallback	(dispose);
	}

	public virtual void addCallback(Delegate p_confirm) {
		// Wraps the delegate so it goes through the ICallable overload.
		addCallback(new CallableDelegate(p_confirm));
	}

	public virtual void addCallback(ICallable p_confirm, ICallable p_cancel) {
		// Confirm button
		m_confirm.wipeCallbacks();
		m_confirm.addClickCallback	(p_confirm);
		m_confirm.addClickCallback	(dispose);
		// Cancel button
		m_cancel.wipeCallbacks();
		// Here the cancel button runs the caller's cancel callback before dispose.
		m_cancel.addClickCallback	(p_cancel);
		m_cancel.addClickCallback	(dispose);
	}
	
	public virtual void doNothing() {
	}
	
	public override void dispose() {
		base.dispose(true, true);
		
		m_game					= null;
		
		m_title					= null;
		m_content				= null;
		m_cancel				= null;
		m_confirm				= null;
		m_image					= null;
	}
	public virtual UIImage image {
		get { return m_image; }
		set { m_image = value; }
	}
	
}
