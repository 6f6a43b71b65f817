/*
 * Builds the about-us panel from its layout file; setupLocal adds nothing further.
 */
using System;
using Boo.Lang;
using MiniJSON;

[Serializable]
public class AboutUsPanel : UIContainer
{
	private Game m_game;
	
	public AboutUsPanel (Game p_game) : base (true)
	{
		m_game = p_game;
		parseFile ("UIData/AboutUsPanel");
		name = "aboutUsPanel";
		setupLocal();
	}
	
	private void setupLocal ()
	{
	}
}
