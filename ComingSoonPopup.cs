/*
 * A full-screen popup loaded from its UI data file; setTitleAndContent fills its title and content
 * labels, and update and dispose only call the base class.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ComingSoonPopup : FullScreenPopup {
	public ComingSoonPopup(Game p_game) : base(p_game) {
		parseFile("UIData/ComingSoonPopup");
	}
	
	public virtual void setTitleAndContent(string p_title, string p_content) {
		(this.getView("titleLabel") as UILabel).text = p_title;
		(this.getView("contentLabel") as UILabel).text = p_content;
	}
	
	public override void update() {
		base.update();
	}
	
	public override void dispose()
	{
		base.dispose();
	}
}
