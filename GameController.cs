/*
 * Runs the game as a finite state machine. The constructor registers one GameState instance per
 * name in m_states, and changeState exits the current state, looks up the new one and enters it.
 * update forwards each tick to the current state. m_connectStates holds one-shot follow-up links:
 * connectState records which state should come after a given name, and takeState reads and clears
 * it, which lets a state such as ADD_ENERGY hand control on to a queued successor. Each registered
 * object is reused on every later visit to its name, so per-visit fields must be reset in enter.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameController
{
	/// <summary>
	/// The state currently receiving update calls; null before the first changeState or after
	/// switching to an unregistered name.
	/// </summary>
	public GameState m_state;
	/// <summary>
	/// Name last passed to changeState, kept even when no state was registered under it.
	/// </summary>
	public string m_stateName;
	/// <summary>
	/// Maps state names to their single long-lived GameState instances.
	/// </summary>
	public Hashtable m_states;
	/// <summary>
	/// Maps a state name to the follow-up name to go to after it; an entry is emptied when read
	/// through takeState.
	/// </summary>
	public Hashtable m_connectStates;

	public Game m_game;

	public GameController(Game p_game)
	{
		m_game = p_game;
        m_connectStates = new Hashtable();
		//create all finite states for readymadegame
		m_states = new Hashtable();
		// Indexer assignment overwrites, so registering the same name again would replace the
		// earlier instance.
		m_states[GameState.GAME_LOADED] = new GameLoadedState();
		m_states[GameState.MAIN_MENU_STATE] = new MainMenuState();
		m_states[GameState.MAINMENU_FADEOUT_STATE] = new MainMenuFadeOutState();
		m_states[GameState.INITIALIZE_GAME_STATE] = new InitializeGameState();
		m_states[GameState.GAME_AUTHORIZING_STATE] = new GameAuthorizingState();
		
		m_states[GameState.LOAD_JSON_STATE] = new LoadJSONState();
		m_states[GameState.LOAD_UI_STATE] = new LoadUIState();
		m_states[GameState.PRELOAD_ROSTER_STATE] = new PreloadState();
		m_states[GameState.ERROR_STATE] = new ErrorState();
		m_states[GameState.REFRESH_RATING] = new RefreshRatingState();
		m_states[GameState.GOTO_STADIUM] = new GotoStadium();
		m_states[GameState.GOTO_STORE] = new GotoStore();
		m_states[GameState.GOTO_SEASON] = new GotoSeason();
		m_states[GameState.GOTO_PVP_START] = new GotoPVPStart();
		
		m_states[GameState.GOTO_LINEUP] = new GotoLineup();
		m_states[GameState.GOTO_SELL] = new GotoSellState();
		m_states[GameState.GOTO_MAINMENU] = new GotoMainMenu();
		m_states[GameState.GOTO_MESSAGE] = new GotoMessage();
		m_states[GameState.GOTO_DEFENSE] = new GotoDefense();
		m_states[GameState.GOTO_RANKING_V2] = new GotoRankingV2();
		m_states[GameState.GOTO_PERSONALINFO] = new GotoPersonalInfo();
		m_states[GameState.GOTO_ASSISTANT] = new GotoAssistant();		
		m_states[GameState.REFRESH_SELL] = new RefreshSell();
		m_states[GameState.GOTO_WORLDMAP] = new GotoWorldMap();
		m_states[GameState.GOTO_STRATEGY] = new GotoStrategy();
		m_states[GameState.GOTO_PVP_SEARCH] = new GotoPVPSearch();
		m_states[GameState.SCREEN_STADIUM] = new StadiumScreenState();
		m_states[GameState.SCREEN_MANAGETEAM] = new ManageTeamScreenState();
		m_states[GameState.SCREEN_SEASON] = new SeasonScreenState();
		m_states[GameState.SCREEN_PVP_START] = new PVPStartScreenState();
		m_states[GameState.INSTALL_LANDING] = new InstallLandingState();
		m_states[GameState.SCREEN_MESSAGE] = new MessageScreenState();
		m_states[GameState.SCREEN_RANKING] = new RankingScreenState();
		m_states[GameState.SCREEN_STRATEGY] = new StrategyScreenState();
		m_states[GameState.SCREEN_STORE] = new StoreScreenState();
        m_states[GameState.SCREEN_SELL] = new SellScreenState();
		m_states[GameState.SCREEN_MATCHINTRO] = new MatchIntroScreenState();
		m_states[GameState.FADE_OUT_STATE] = new ScreenFadeOutState();
		m_states[GameState.FADE_IN_STATE] = new ScreenFadeInState();
		m_states[GameState.SCREEN_MATCHOPTION] = new MatchOptionScreenState();
		m_states[GameState.SCREEN_WORLDMAP] = new WorldMapScreenState();
		m_states[GameState.SCREEN_PVP_SEARCH] = new PVPSearchScreenState();
		m_states[GameState.GET_WORLDMAP] = new GetWorldMapState();
		m_states[GameState.SCREEN_PERSONALINFO] = new PersonalInfoScreenState();
		m_states[GameState.SCREEN_ASSISTANT] = new AssistantScreenState();
		m_states[GameState.ERROR_NOCOINS] = new NotEnoughCoinsState();
		m_states[GameState.ERROR_NODIAMONDS] = new NotEnoughDiamondsState();
		
		m_states[GameState.CREATE_TEAM] = new CreateTeamState();
		m_states[GameState.GET_LINEUP] = new GetLineupState();
		m_states[GameState.GET_DECK] = new GetDeckState();
		m_states[GameState.SET_LINEUP] = new SetLineupState();		
		m_states[GameState.GET_STOREDATA] = new GetStoreState();
		m_states[GameState.START_MATCH] = new StartMatchState();
		m_states[GameState.END_MATCH] = new EndMatchState();
		m_states[GameState.REFRESH_DECK] = new RefreshDeckState();
		m_states[GameState.REFRESH_DECK_CARD] = new RefreshDeckCardState();
		m_states[GameState.EVOLVE_CARDS] = new EvolveCardState();
		m_states[GameState.ENHANCE_CARD_V2] = new EnhanceCardStateV2();
		m_states[GameState.TAKEOFF_GEAR_CARD_V2] = new TakeoffGearCardStateV2();
		m_states[GameState.TRAIN_CARD] = new TrainCardState();
		m_states[GameState.SELL_CARD] = new SellCardState();
		m_states[GameState.CHECK_BUY_ITEM] = new CheckBuyItemState();
		m_states[GameState.BUY_ITEM] = new BuyItemState();
		m_states[GameState.PICK_ITEM] = new PickItemState();
		m_states[GameState.GET_STATIC_DATA] = new GetStaticDataState();
		m_states[GameState.GET_PROMOTION] = new GetPromotionState();
		m_states[GameState.GET_MESSAGE] = new GetMessageState();
		m_states[GameState.GET_BATTLE_REPORT] = new GetBattleReportState();
		m_states[GameState.GET_MY_GROUP] = new GetMyGroupState();
		m_states[GameState.GET_TOP_TEAM] = new GetTopTeamState();
		m_states[GameState.GET_PLAYER_ATTR_LIST] = new GetPlayerAttrListState();
		m_states[GameState.GET_PERSONAL_INFO] = new GetPersonalInfoState();
		m_states[GameState.GET_ASSISTANT] = new GetAssistantState();
		// AddEnergyState reads the link connected to ADD_ENERGY once the server reports success,
		// so callers connect a follow-up before switching here.
		m_states[GameState.ADD_ENERGY] = new AddEnergyState();
		m_states[GameState.START_PVP] = new StartPVPState();
		m_states[GameState.END_PVP] = new EndPVPState();
		m_states[GameState.ENTER_MATCH_STATE] = new EnterMatchState();
		m_states[GameState.ENTER_DRILL_STATE] = new EnterDrillState();
		m_states[GameState.IN_MATCH_STATE] = new InMatchState();
		m_states[GameState.PAUSE_MATCH_STATE] = new PauseMatchState();
		m_states[GameState.UNLOAD3D_STATE] = new Unload3DState();
		m_states[GameState.UNLOADASSETS_STATE] = new UnloadAssetsState();
		m_states[GameState.LANDING_FADEIN_STATE] = new LandingFadeInState();
		m_states[GameState.LANDING_TO_MATCH] = new LandingToMatchState();
		m_states[GameState.MATCH_TO_LANDING] = new MatchToLandingState();
		m_states[GameState.MATCH_BUY_BOOSTS] = new MatchBuyBoostsState();
		m_states[GameState.PROMPT_UPGRADE] = new PromptUpgradeState();
		m_states[GameState.GET_ACTIVITY] = new GetActivityState();
		// BuyEnergyState closes its own load screen after the reply instead of moving on through a
		// connected state.
		m_states[GameState.BUY_ENERGY] = new BuyEnergyState();
		m_states[GameState.GET_LEAGUENPCINFO] = new GetLeagueNpcInfoState();
		m_states[GameState.GOTO_COMPARETEAM] = new GotoCompareTeamState();
		m_states[GameState.SCREEN_COMPARETEAM] = new CompareTeamScreenState();
			
		
		m_states[GameState.GOTO_MATCHREWARD] = new GotoMatchRewardState();
		m_states[GameState.SCREEN_MATCHREWARD] = new MatchRewardScreenState();
		m_states[GameState.GOTO_PREV_FROM_MATCH] = new GotoPrevFromMatchState();
		
		m_states[GameState.GET_LEAGUEINFO] = new GetLeagueInfoState();
		m_states[GameState.GET_PVPINFO] = new GetPVPInfoState();
		
		//卡牌主面板
		m_states[GameState.SCREEN_CARDCONTORLPANEL] = new CardContorlPanelScreenState();
		m_states[GameState.GOTO_CARDCONTROL] = new GotoCardControl();
		m_states[GameState.SCREEN_PLAYERINFOSCREEN] = new PlayerInfoScreenState();
		m_states[GameState.GOTO_PLAYERINFO] = new GotoPlayerInfo();
		m_states[GameState.GET_PLAYER] = new GetPlayerState();
		m_states[GameState.SCREEN_EVOLVEPLAYER] = new EvolvePlayerScreenState();
		m_states[GameState.GOTO_EQUIPMENT] = new GotoEquipment();
		m_states[GameState.SCREEN_EQUIPMENTSCREEN] = new EquipmentScreenState();
		m_states[GameState.GET_ALLCARD] = new GetAllCardState();
		m_states[GameState.SCREEN_TRAINPLAYER] = new TrainPlayerScreenState();
		m_states[GameState.GOTO_TRAINPLAYER] = new GotoTrainPlayerState();
		m_states[GameState.PREVIEW_EVOLVE] = new PreviewEvolveState();
		m_states[GameState.PREVIEW_TRIAN] = new PreviewTrainState();
		m_states[GameState.GOTO_CHANGELINEUP] = new GotoChangeLineUp();
		m_states[GameState.SCREEN_CHANGELINEUP] = new ChangeLineUpScreenState();
		m_states[GameState.SCREEN_CARDAPPRAISE] = new CardAppraiseScreenState();
		m_states[GameState.GOTO_MYSTERIOUSCARD] = new GotoMysteriousCard();
		m_states[GameState.GET_MYSTERIOUSCARD] = new GetMysteriousCardState();

		m_states[GameState.GOTO_FANSINFO] = new GotoFansInfo();
		m_states[GameState.GET_FANSINFO] = new GetFansInfoState();
		m_states[GameState.SCREEN_FANSINFO] = new FansInfoScreenState();

		m_states[GameState.GOTO_GOLDCUP] = new GotoGoldCup();
		m_states[GameState.SCREEN_GOLDCUP] = new GoldCupScreenState();
		m_states[GameState.GET_REGULARLEAGUE] = new GetRegularLeagueState();
		m_states[GameState.GET_PLAYOFFLEAGUE] = new GetPlayoffLeagueState();
		
		m_states[GameState.SCREEN_CREATETEAM] = new CreateTeamScreenState();
		m_states[GameState.GOTO_CREATETEAM] = new GotoCreateTeam();
		
	}

	/// <summary>
	/// Forwards the tick time only to the current state. Ticks arriving while m_state is null are
	/// ignored.
	/// </summary>
	public virtual void update(int p_time)
	{
		if (null != m_state)
			m_state.update(this, p_time);
	}

	/// <summary>
	/// Exit runs on the old state before m_state is replaced. Enter runs after both m_state and
	/// m_stateName are updated, so code inside enter already sees the new state and name. An
	/// unregistered name gives null from the Hashtable, leaving the machine idle until the next
	/// change.
	/// </summary>
	public virtual void changeState(string p_stateName)
	{
		if (null != m_state)
			m_state.exit(this);
		m_state = (GameState)m_states[p_stateName];
		m_stateName = p_stateName;
		if (null != m_state)
			m_state.enter(this);
	}
	
	/// <summary>
	/// With p_checkState true, a follow-up connected to p_stateName takes precedence and is
	/// consumed. For example, after connectState(ADD_ENERGY, X), the first call goes to X and a
	/// second call goes to ADD_ENERGY itself. With false, the link is neither used nor cleared.
	/// </summary>
	public virtual void changeState(string p_stateName, bool p_checkState)
	{
		string p_nextState = null;
		if(p_checkState == true)
		{
			p_nextState = takeState(p_stateName);
			if (null != p_nextState)
			{
				changeState(p_nextState);
				return;
			}
		}
		 
		
		changeState(p_stateName);
	}

	public virtual GameState state
	{
		get { return m_state; }
	}

	public virtual string stateName
	{
		get { return m_stateName; }
	}

	/// <summary>
	/// States reach the shared Game through this accessor, as AddEnergyState.enter and
	/// BuyEnergyState.enter do.
	/// </summary>
	public virtual Game game
	{
		get { return m_game; }
	}
	
	/// <summary>
	/// Overwrites any earlier link for the same name, so only the most recently connected follow-up
	/// is kept.
	/// </summary>
	public virtual void connectState(string p_stateName, string p_nextState)
	{
		m_connectStates[p_stateName] = p_nextState;
	}

	/// <summary>
	/// Returns the connected name or null and always clears the entry, so each link is consumed by
	/// its first read. The key stays in the table with a null value, which reads back as null just
	/// like a never-connected name.
	/// </summary>
	public virtual string takeState(string p_stateName)
	{
		string state = m_connectStates[p_stateName] as string;
		m_connectStates[p_stateName] = null;
		return state;
	}
}
