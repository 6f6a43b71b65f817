/*
 * Turns an int screen id into a newly built screen. getScreen tests the id against the static ids
 * and a few bare literals in one if-else chain, passes the Game to the chosen screen's
 * constructor, and returns the result as a UIContainer. Each call builds a fresh instance, which
 * callers such as UILayer.showScreen then place in a layer. No two branches test the same value,
 * so branch order does not change the result, and an id with no branch returns null.
 */
using UnityEngine;
using Boo.Lang;

using UnityScript.Lang;
using System;

[System.Serializable]
//	This class contains a static method that instantiates a specific UI Screen
//	The structure is as follows: each class has a case with a corresponding int "class id" 
//	or name and when that is called the corresponding class is returned. This is used so for
//	excessive code need not be executed when transitioning between states between UI screens.
public class UIScreenFactory
{
	/// <summary>
	/// getScreen reads these ids as public static ints when it runs. Gaps such as 10, 23, 28, 34
	/// and 45 have no branch, and ids 12, 13, 26, 27, 36, 37, 43, 44 and 52 are matched only by
	/// literals.
	/// </summary>
	public		static		int				SPLASH						= 1;
	public		static		int				CARD_RECEIVE_WINDOW			= 2;
	public		static		int				CREATE_TEAM					= 3;
	public		static		int				CHOOSE_TEAM_LOGO			= 4;
	public		static		int				DISCOUNT_OFFER_SCREEN		= 5;
	public		static		int				ENERGY_REFILL_POPUP			= 6;
	public		static		int				ENHANCE_POPUP				= 7;
	public		static		int				HELP_POPUP					= 8;
	public		static		int				CONFIRM_POPUP				= 9;
	/// <summary>
	/// Id 11 builds a StadiumScreen, the same type UILayer builds directly on landing.
	/// </summary>
	public		static		int				HOME_SCREEN					= 11;
	public		static		int				SEASON_BUY_CLOCK_POPUP		= 14;
	public		static		int				LINEUP_SCREEN				= 15;
	public		static		int				START_MATCH_POPUP			= 16;
	public		static		int				MATCH_INTRO_WINDOW			= 17;
	public		static		int				MATCH_HALF_WINDOW			= 18;
	public		static		int				MATCH_OVERTIME_WINDOW		= 19;
	public		static		int				MATCH_END_WINDOW			= 20;
	public		static		int				MATCH_REWARD_SCREEN			= 21;
	public		static		int				MATCH_OPTION_WINDOW			= 22;
	public		static		int				MESSAGE_SCREEN				= 24;
	public		static		int				MESSAGE_DETAIL_POPUP		= 25;
	public		static		int				STORE_SCREEN				= 29;
	public		static		int				TRAIN_CINEMATIC_WINDOW		= 30;
	public		static		int				SEASON_INFO_WINDOW			= 31;
	public		static		int				LOAD_SPINNER				= 32;
	public		static		int				TUTORIAL_SCREEN				= 33;
	public		static		int				WORLD_MAP_SCREEN			= 35;
	public		static		int				BUY_ENERGY_POPUP			= 38;
	public		static		int				PERSONAL_INFO_SCREEN		= 39;
	public		static		int				ASSISTANT_SCREEN			= 40;
	public		static		int				LEAGUE_INFO_POPUP			= 41;
	public		static		int				PVP_SEASON_INFO_POPUP		= 42;
	/// <summary>
	/// LEAGUE_INFO_POPUP 41 builds a LeagueInfoStartPopup, while the literal 37 builds a
	/// LeagueInfoPopup.
	/// </summary>
	public		static		int				NOTICE_POPUP				= 46;
	/// <summary>
	/// Id 47 builds an ErrorPopup2, a different type from the ErrorPopup that UILayer.addErrorPopup
	/// constructs directly.
	/// </summary>
	public		static		int				ERROR_POPUP					= 47;
	public		static		int				NOTICE_SCREEN				= 48;
	public		static		int				COMINGSOON_POPUP			= 49;
	public		static		int				CARD_CONTROL_PANEL_SCREEN	= 50;
	/// <summary>
	/// CARD_RANKUP_SCREEN 51 builds a SellCardScreenV2 and CARD_RANKUP_SCREENV2 57 builds an
	/// EvolvePlayerScreenV2, so the chain, not the constant name, decides the type.
	/// </summary>
	public		static		int				CARD_RANKUP_SCREEN			= 51;
	public		static		int				CHOOSE_CARD_POPUP			= 53;
	public		static		int				EQUIPMENT_SCREEN			= 54;
	public		static		int				ENHANCE_PLAYER_SCREEN		= 55;
	public		static		int				CARD_TRAIN_SCREEN			= 56;
	public		static		int				CARD_RANKUP_SCREENV2		= 57;
	public		static		int				CHANGE_LINEUP_SCREEN		= 58;
	public		static		int				FANZONE_INFO_SCREEN			= 59;
	public		static		int				CHOOSE_MULTIPLE_CARD_POPUP	= 60;
	public		static		int				GOLD_CUP					= 61;
	public		static		int				CARD_APPRAISE_SCREEN		= 62;
	
	/// <summary>
	/// For example, getScreen(22, game) passes every branch until MATCH_OPTION_WINDOW and returns a
	/// new MatchOptionWindow, while getScreen(10, game) matches nothing and returns null.
	/// </summary>
	public		static		UIContainer	getScreen(int p_screen, Game p_game)
	{
		// ret stays null when no branch matches.
		UIContainer ret                 = null;

		     // The chain compares against static fields rather than constants, which C# switch
		     // case labels cannot use, and the first equal value wins.
		     if (p_screen == SPLASH)				ret = new SplashScreen				(p_game);
		else if (p_screen == CARD_RECEIVE_WINDOW)	ret = new CardView					(p_game);
		else if (p_screen == CREATE_TEAM)			ret = new CreateTeamScreen			(p_game);
		else if (p_screen == CHOOSE_TEAM_LOGO)		ret = new ChooseTeamLogoPopup		(p_game);
		else if (p_screen == DISCOUNT_OFFER_SCREEN)	ret = new DiscountOfferScreen		(p_game);
		else if (p_screen == ENERGY_REFILL_POPUP)	ret = new EnergyRefillPopup			(p_game);
		else if (p_screen == ENHANCE_POPUP)			ret = new EnhanceErrorPopup			(p_game);
		else if (p_screen == HELP_POPUP)			ret = new HelpPopup					(p_game);
		else if (p_screen == CONFIRM_POPUP)			ret = new ConfirmPopup				(p_game);
		else if (p_screen == HOME_SCREEN)			ret = new StadiumScreen				(p_game);
		else if (p_screen == 12)					ret = new SeasonScreen				(p_game);
		else if (p_screen == 13)					ret = new PVPScreenStart			(p_game);
		else if (p_screen == SEASON_BUY_CLOCK_POPUP)ret = new SeasonBuyClockPopup		(p_game);
		else if (p_screen == LINEUP_SCREEN)			ret = new LineupScreen				(p_game);
		else if (p_screen == START_MATCH_POPUP)		ret = new MatchBuyBoostScreen		(p_game);
		else if (p_screen == MATCH_INTRO_WINDOW)	ret = new MatchIntroWindow			(p_game);
		else if (p_screen == MATCH_HALF_WINDOW)		ret = new MatchHalfTimeWindow		(p_game);
		else if (p_screen == MATCH_OVERTIME_WINDOW)	ret = new MatchOvertimeWindow		(p_game);
		else if (p_screen == MATCH_END_WINDOW)		ret = new MatchResultsWindow		(p_game);
		else if (p_screen == MATCH_REWARD_SCREEN)	ret = new MatchRewardScreen			(p_game);
		else if (p_screen == MATCH_OPTION_WINDOW)	ret = new MatchOptionWindow			(p_game);
		else if (p_screen == STORE_SCREEN)			ret = new StoreScreen				(p_game);
		else if (p_screen == TRAIN_CINEMATIC_WINDOW)ret = new TrainCardAnimation		(p_game);
		else if (p_screen == SEASON_INFO_WINDOW)	ret = new SeasonInfoWindow			(p_game);
		else if (p_screen == LOAD_SPINNER)			ret = new LoadSpinner				(p_game);
		else if (p_screen == TUTORIAL_SCREEN)		ret = new TutorialScreen			(p_game);
		else if (p_screen == MESSAGE_SCREEN)		ret = new MessageScreen				(p_game);
		else if (p_screen == MESSAGE_DETAIL_POPUP)	ret = new MessageDetailPopup		(p_game);
		else if (p_screen == 26)					ret = new RankingScreen				(p_game);
		else if (p_screen == 27)					ret = new StrategyScreen			(p_game);
		else if (p_screen == WORLD_MAP_SCREEN)		ret = new WorldMapScreen			(p_game);
		else if (p_screen == 36)					ret = new PVPScreen					(p_game);
		else if (p_screen == 37)					ret = new LeagueInfoPopup			(p_game);
		else if (p_screen == BUY_ENERGY_POPUP)		ret = new BuyEnergyPopup			(p_game);
		else if (p_screen == PERSONAL_INFO_SCREEN)	ret = new PersonalInfoScreen		(p_game);
		else if (p_screen == ASSISTANT_SCREEN)		ret = new AssistantScreen			(p_game);
		else if (p_screen == LEAGUE_INFO_POPUP)		ret = new LeagueInfoStartPopup		(p_game);
		else if (p_screen == PVP_SEASON_INFO_POPUP)	ret = new RegularSeasonPopup		(p_game);
		else if (p_screen == 44)					ret = new PlayoffLeaguePopup		(p_game);
		else if (p_screen == 43)					ret = new CompareTeamScreen			(p_game);
		else if (p_screen == NOTICE_POPUP)			ret = new InfoPopup					(p_game);
		else if (p_screen == ERROR_POPUP)			ret = new ErrorPopup2				(p_game);
		else if (p_screen == NOTICE_SCREEN)			ret = new NoticeScreen				(p_game);
		else if (p_screen == COMINGSOON_POPUP)		ret = new ComingSoonPopup			(p_game);
		else if (p_screen == CARD_CONTROL_PANEL_SCREEN)	ret = new CardContorlPanelScreen(p_game);
		else if (p_screen == CARD_RANKUP_SCREEN)	ret = new SellCardScreenV2			(p_game);
		else if (p_screen == 52)					ret = new PlayerInfoScreenV2		(p_game);
		else if (p_screen == CHOOSE_CARD_POPUP)		ret = new ChooseCardPopup			(p_game);
		else if (p_screen == CARD_RANKUP_SCREENV2)	ret = new EvolvePlayerScreenV2		(p_game);
		else if (p_screen == EQUIPMENT_SCREEN)		ret = new EquipmentScreenV2			(p_game);
		else if (p_screen == ENHANCE_PLAYER_SCREEN)	ret = new EnhancePlayerScreenV2		(p_game);
		else if (p_screen == CARD_TRAIN_SCREEN)		ret = new TrainPlayerScreenV2		(p_game);
		else if (p_screen == CHANGE_LINEUP_SCREEN)	ret = new ChangeLineUpScreen		(p_game);
		else if (p_screen == FANZONE_INFO_SCREEN)	ret = new FansInfoScreen			(p_game);
		else if (p_screen == CHOOSE_MULTIPLE_CARD_POPUP)ret = new ChooseMultipleCardPopup	(p_game);
		else if (p_screen == GOLD_CUP)				ret = new GoldCupScreen				(p_game);
		else if (p_screen == CARD_APPRAISE_SCREEN)	ret = new CardAppraiseScreen		(p_game);
		
		// Every branch assigns a UIContainer subclass, so the as cast leaves ret unchanged,
		// including null.
		return ret as UIContainer;
	}
}
