/*
 * Builds the PVP search screen from the user's group, group level and honor. It sends the game
 * either to the world map or to PVP start. toPVP checks the user's igc coins against the group's
 * search price. If the coins fall short it shows a no-coins popup, and otherwise it posts
 * GOTO_PVP_START.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PVPScreen : UIHonorBarWindow
{
	/// <summary>
	/// Search price per PVP group, read at index pvpGroup-1: group 1 costs 100 and group 12 costs
	/// 520, so pvpGroup must lie between 1 and 12.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array SEARCH_EXPENSE = new int[]{100,180,200,
		280,300,320,
		380,400,420,
		480,500,520};
	
	public PVPScreen (Game p_game):base(p_game)
	{
		
		this.parseFile ("UIData/PVPScreen");
		name = "pvpScreen";
		
		_setupLocal();
	}
	
	public override void update ()
	{
		base.update ();
	}
	

	
	private void _setupLocal ()
	{
	
		UIButton league = getView( "match2" ) as UIButton;
		league.wipeCallbacks();
		league.addClickCallback( new ClickCallable(toLeague) );
		
		string groupName = m_game.user.getPvpGroup().ToString();
		UIImage groupBg = getView( "groupBg" ) as UIImage;
		// The image comes from getPvpGroup(), while the price below indexes the pvpGroup field.
		groupBg.image = "PVP/group"+groupName;
		
		UILabel priceLabel = getView("priceLabel") as UILabel;
		priceLabel.text =  PVPScreen.SEARCH_EXPENSE[ m_game.user.pvpGroup-1 ].ToString();
		
		var groupLvl = m_game.user.getPvpGroupLvl();
		UILabel groupLvlLabel = getView("groupLvl") as UILabel;
		
		// Level 3 shows I, level 2 shows II, and any other value, including 1 or 0, shows III.
		if(3==groupLvl)
			groupLvlLabel.text = "I";
		else if(2==groupLvl)
			groupLvlLabel.text = "II";
		else
			groupLvlLabel.text = "III";
			
		UILabel honor = getView("honorCount") as UILabel;
		honor.text = m_game.user.honor.ToString();
			
		UIButton actionButton = getView( "actionButton" ) as UIButton;
		actionButton.wipeCallbacks();
		actionButton.addClickCallback(  new ClickCallable(toPVP)  );
	}
	
	private void toLeague(){
		m_game.handleMessage( 0, GameState.GOTO_WORLDMAP );
	}
	
	private void toPVP ()
	{
		var userCoins = m_game.user.wallet.igc;
		var expense = (int)PVPScreen.SEARCH_EXPENSE[ m_game.user.pvpGroup-1 ];

		// When coins are short, the popup is opened on the coin store category and the method
		// returns without changing the game state.
		if( expense > userCoins )
		{
			var popup = m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP) as EnhanceErrorPopup;
			popup.setMessage("TXT_ERROR_NOCOINS", new UnityScript.Lang.Array(new string[]{""}));
			popup.setTitle(Localization.getString("TXT_TITLE_ERRORNOCOINS"));
			popup.storeCategory = Store.CATEGORY_IGC;
			return;
		}
		
		m_game.handleMessage( 0, GameState.GOTO_PVP_START );
		
	}
	
	public override void dispose ()
	{
		base.dispose ();
		
	}
}
