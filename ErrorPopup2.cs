/*
 * A BasePopup whose only change is showing the error icon after the base setup.
 */
using UnityEngine;
using System;


[System.Serializable]
public class ErrorPopup2 : BasePopup {
	
	// ---------------------------------------------------------------------------------------------------------
	public ErrorPopup2(Game p_game) : base(p_game) {
	}
	
	protected override void _setupLocal() {
		base._setupLocal();
		
		m_iconImage.image = "Popup/icon_error";
	}
		
	public override void dispose() {
		base.dispose();
	}
}
