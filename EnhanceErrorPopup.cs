/*
 * Shows a popup when enhancement fails, with a store button and a continue button. The store
 * button closes the popup, writes the store category into BaseService.apiData, sends GOTO_STORE
 * and disposes any cardView and enhanceCardConfirm overlays it finds by name. The category starts
 * at 11 and can be changed through storeCategory before the click.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class EnhanceErrorPopup : UIWindow {
	int m_storeCategory;
	Game m_game;
	UILabel m_mainText;
	public EnhanceErrorPopup(Game p_game) : base()
	{
		this.m_storeCategory = 11;
		this.m_game = p_game;
		this.parseFile("UIData/EnhanceErrorPopup");
		this.name = "enhanceErrorPopup";
		this._setupLocals();
		this._addListener();
		this.fadeIn();
	}

	public virtual void setOneButtonText(string p_text)
	{
		(getView("button2label") as UILabel).text = p_text;
	}

	public virtual void setMessage(string p_message, UnityScript.Lang.Array p_replaces)
	{
		// Localizes the message key, filling it from p_replaces.
		m_mainText.text = Localization.getString(p_message, p_replaces);
	}


	public virtual void setTitle(string p_title)
	{
		(this.getView("title") as UILabel).text = p_title;
	}


	private void _setupLocals()
	{
		this.m_mainText = this.getView("mainText") as UILabel;
	}


	private void _addListener()
	{
		(this.getView("button1") as UIButton).addClickCallback(_clickToStore);
		(this.getView("button2") as UIButton).addClickCallback(_clickToContinue);
	}


	// function to storeaction  storecategory = 11
    void _clickToStore(UIButton p_button)
	{
		// m_storeCategory is still readable after dispose, so writing it afterwards works.
		this.dispose();
		BaseService.apiData["storeCategory"] = m_storeCategory;
		this.m_game.handleMessage(World.UI, GameState.GOTO_STORE);
		CardView t_cardView = null;
		t_cardView = m_game.getUI().findOverScreenByName("cardView") as CardView; // delete fromOverlay card view
		if (!RuntimeServices.EqualityOperator(null, t_cardView)) { t_cardView.dispose(); }

		EnhanceCardConfirmView EnhanceCardConfirmViewWindow = null;
		// "enhanceCardConfirm" matches the name set in the EnhanceCardConfirmView constructor.
		EnhanceCardConfirmViewWindow = m_game.getUI().findOverScreenByName("enhanceCardConfirm") as EnhanceCardConfirmView;
		if (!RuntimeServices.EqualityOperator(null, EnhanceCardConfirmViewWindow)) {
			(EnhanceCardConfirmViewWindow as UIContainer).dispose();
		}
	}


    void _clickToContinue(UIButton p_button)
	{
		this.dispose();
	}


	public virtual void showOneButton()
	{
		(getView("button1") as UIButton).visible = false;
		(getView("button2") as UIButton).dock = "CX";
	}

	public virtual object storeCategory // int of store category type
	{
		set
		{
			this.m_storeCategory = RuntimeServices.UnboxInt32(value);
		}
	}
}
