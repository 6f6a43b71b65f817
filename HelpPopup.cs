/*
 * A help text window: showText fills a label, shrinks it to fit and makes the swipe pane recompute
 * its scroll height. Clicking the background or the button fades the window out and then disposes
 * it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HelpPopup : UIWindow
{
	public HelpPopup(Game p_game) {
		m_game		= p_game;
		
		parseFile("UIData/HelpPopup");

		_setupLocal();
		_addListener();

		fadeIn();
	}
	
	private void _setupLocal() {
		m_pane		= getView("swipePane") as UISwipePane;
		
		UIContainer iew = getView("mainText") as UIContainer;
		m_text		= getView("mainText") as UILabel;
	}

	private void _addListener() {
		UIButton bg = getView("background") as UIButton;
		bg.addClickCallback	(close);
		
		UIButton btn = getView("button") as UIButton;
		btn.addClickCallback(close);
	}

	public virtual void showText(string p_string) {
		m_text.text = p_string;
		// The label is shrunk first so the pane measures the new text height.
		m_text.shrinkToSize();
		m_pane.calculateMaxHeight();
	}

	private void close(UIButton p_button) {
		fadeOut(dispose);
	}

	public override void dispose() {
		base.dispose();
		
		m_game		= null;
	}

	// View
	UISwipePane		m_pane;
	UILabel			m_text;

	// Variable
	Game			m_game;
}
