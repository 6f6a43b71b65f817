/*
 * Acts as the card-management hub: it loads its layout, then wires eight buttons so that each
 * sends one GameState navigation message through m_game.handleMessage with 0 as the first
 * argument. It also fills the header with the user's team logo, name and rating from teamVo. The
 * screen does no work of its own beyond this routing.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class CardContorlPanelScreen : UIWindowWithBar
{
	private UIButton m_editButton;
	private UIButton m_lineupButton;
	private UIButton m_appraiseButton;
	private UIButton m_evolveButton; 
	private UIButton m_trainButton;
	private UIButton m_equipButton;
	private UIButton m_sellButton;
	private UIButton m_infoButton;
	
	public CardContorlPanelScreen (Game p_game) : base(p_game)
	{
		parseFile ("UIData/CardContorlPanel");
		name = "CardContorlPanelScreen";
		_setupLocal();
	}

	private void _setupLocal()
	{
		// Each getView result is used without a null check, so the layout file must define every
		// named view.
		m_editButton = getView("editButton") as UIButton;
		m_editButton.addClickCallback(new UIButton.OnClick(toEdit));
		
		m_lineupButton = getView("lineupButton") as UIButton;
		m_lineupButton.addClickCallback(new UIButton.OnClick(toLineup));
		
		m_appraiseButton = getView("appraiseButton") as UIButton;
		m_appraiseButton.addClickCallback(new UIButton.OnClick(toAppraise));
		
		m_evolveButton = getView("evolveButton") as UIButton; 
		m_evolveButton.addClickCallback(new UIButton.OnClick(toEvolve));
		
		m_trainButton = getView("trainButton") as UIButton;
		m_trainButton.addClickCallback(new UIButton.OnClick(toTrain));
		
		m_equipButton = getView("equipButton") as UIButton;
		m_equipButton.addClickCallback(new UIButton.OnClick(toEquip));
		
		m_sellButton = getView("sellButton") as UIButton;
		m_sellButton.addClickCallback(new UIButton.OnClick(toSell));
		
		m_infoButton = getView("infoButton") as UIButton;
		m_infoButton.addClickCallback(new UIButton.OnClick(toInfo));
		
		UserV2 p_user = m_game.user;
		
		UIImage teamLogo = getView("teamLogo") as UIImage;
		// The logo path is built from the id, for example logoId 7 gives "Logo/a7".
		teamLogo.image = "Logo/a" + p_user.teamVo.logoId;
		
		UILabel teamName = getView("teamName") as UILabel;
		teamName.text = p_user.teamVo.teamName; 
		
		UILabel teamRating = getView("teamRating") as UILabel;
		// The rating number is appended directly after the localized label text.
		teamRating.text = Localization.getString("TXT_LABEL_RATING_CCS") + p_user.teamVo.rating; 
	}
	
	private void toEdit(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_CREATETEAM);
	}
	
	private void toLineup(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_LINEUP);
	}
	
	private void toAppraise(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_MYSTERIOUSCARD);
	}
	
	private void toEvolve(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.SCREEN_EVOLVEPLAYER);
	}
	
	private void toTrain(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_TRAINPLAYER);
	}
	
	private void toEquip(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_EQUIPMENT);
	}
	
	private void toSell(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_SELL);
	}
	
	private void toInfo(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_PLAYERINFO);
	}

	public override void dispose ()
	{
		// The base window is disposed first, then the button references are cleared.
		base.dispose();
		
		m_editButton = null;
		m_lineupButton = null;
		m_appraiseButton = null;
		m_evolveButton = null;
		m_trainButton = null;
		m_equipButton = null;
		m_sellButton = null;
		m_infoButton = null;
	}
}
