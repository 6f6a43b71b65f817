/*
 * A BasePopup showing the ok icon; showIcon(false) hides the icon and content label and shows the
 * whole-line label instead.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InfoPopup : BasePopup {
	// ---------------------------------------------------------------------------------------------------------
	public InfoPopup(Game p_game) : base(p_game) {
	}
	
	protected override void _setupLocal() {
		base._setupLocal();
		
		m_iconImage.image = "Popup/icon_ok";
	}
	
	public virtual void showIcon(bool p_showIcon) {
		m_showIcon = p_showIcon;
		
		// Passing true only records the flag and does not show hidden elements again.
		if (p_showIcon == false) {
			m_iconImage.visible 		= false;
			m_contentLabel.visible 		= false;
			m_wholeLineLabel.visible 	= true;
		} 
	}
		
	public override void dispose() {
		base.dispose();
		
	}
}
