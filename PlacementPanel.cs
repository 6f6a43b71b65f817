/*
 * Placeholder panel with a single label whose text and size callers set after construction, as
 * MessageScreen does when a list is empty.
 */
using System;

[Serializable]
public class PlacementPanel:UIContainer
{
	private Game m_game;
	private UILabel m_contentLbl;
	
	public PlacementPanel(Game p_game) : base(true)
	{
		m_game = p_game;
		parseFile("UIData/PlacementPanel");
		name = "placementPanel";
		m_contentLbl = (UILabel)getView("contentLbl");
	}
	
	public virtual void setText(string p_text){
		m_contentLbl.text = p_text;
	}
	
	public virtual void setSize(int p_size){
		m_contentLbl.size = p_size;
	}
}
