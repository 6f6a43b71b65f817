/*
 * A window with a bar whose toLanding closes the popup by disposing it; the other overrides only
 * call the base.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FullScreenPopup : UIWindowWithBar {
	public FullScreenPopup(Game p_game) : base(p_game) {
	}
	
	public override void toLanding() {
		dispose();
	}
	
	public override void update() {
		base.update();
	}
	
	public override void dispose()
	{
		base.dispose();
	}
}
