/// <summary>
/// Base of the states GameController runs. A state is created once and reused, so enter resets
/// what a visit needs; the names below are the keys GameController registers the states under.
/// </summary>
[System.Serializable]
public class GameState
{
	//  message type for Game.handleMessage: change to the named state
	public const int MSG_CHANGE_STATE = 0;

	//  loading, login and main menu
	public const string GAME_LOADED = "GAME_LOADED";
	/// <summary>
	/// Each value is the same text as its constant's name, so a key that comes back from
	/// GameController.takeState can be passed straight to changeState or compared with these
	/// constants.
	/// </summary>
	public const string MAIN_MENU_STATE = "MAIN_MENU_STATE";
	public const string MAINMENU_FADEOUT_STATE = "MAINMENU_FADEOUT_STATE";
	public const string INITIALIZE_GAME_STATE = "INITIALIZE_GAME_STATE";
	/// <summary>
	/// ErrorState goes to this state when it is closed and no state is linked under ERROR_STATE, so
	/// the player is sent back through authorizing after an error.
	/// </summary>
	public const string GAME_AUTHORIZING_STATE = "GAME_AUTHORIZING_STATE";
	public const string LOAD_JSON_STATE = "LOAD_JSON_STATE";
	public const string LOAD_UI_STATE = "LOAD_UI_STATE";
	public const string PRELOAD_ROSTER_STATE = "PRELOAD_ROSTER_STATE";
	/// <summary>
	/// Besides naming the error state, ErrorState uses this key with takeState to find where to go
	/// once its popup is closed; if that lookup returns null, it goes to GAME_AUTHORIZING_STATE.
	/// </summary>
	public const string ERROR_STATE = "ERROR_STATE";
	public const string ERROR_NOCOINS = "ERROR_NOCOINS";
	public const string ERROR_NODIAMONDS = "ERROR_NODIAMONDS";
	public const string PROMPT_UPGRADE = "PROMPT_UPGRADE";

	//  transitions between screens
	public const string FADE_OUT_STATE = "FADE_OUT_STATE";
	public const string FADE_IN_STATE = "FADE_IN_STATE";
	public const string INSTALL_LANDING = "INSTALL_LANDING";
	public const string LANDING_FADEIN_STATE = "LANDING_FADEIN_STATE";
	public const string LANDING_TO_MATCH = "LANDING_TO_MATCH";
	public const string MATCH_TO_LANDING = "MATCH_TO_LANDING";
	public const string UNLOAD3D_STATE = "UNLOAD3D_STATE";
	public const string UNLOADASSETS_STATE = "UNLOADASSETS_STATE";

	public const string GOTO_STADIUM = "GOTO_STADIUM";
	/// <summary>
	/// DiscountOfferScreen sends this with MSG_CHANGE_STATE to Game.handleMessage. It clears
	/// BaseService.apiData first, so the store gets no leftover category and opens on its default
	/// tab.
	/// </summary>
	public const string GOTO_STORE = "GOTO_STORE";
	public const string GOTO_SEASON = "GOTO_SEASON";
	public const string GOTO_PVP_START = "GOTO_PVP_START";
	public const string GOTO_PVP_SEARCH = "GOTO_PVP_SEARCH";
	public const string GOTO_LINEUP = "GOTO_LINEUP";
	public const string GOTO_SELL = "GOTO_SELL";
	public const string GOTO_MAINMENU = "GOTO_MAINMENU";
	public const string GOTO_MESSAGE = "GOTO_MESSAGE";
	public const string GOTO_DEFENSE = "GOTO_DEFENSE";
	public const string GOTO_RANKING_V2 = "GOTO_RANKING_V2";
	public const string GOTO_PERSONALINFO = "GOTO_PERSONALINFO";
	public const string GOTO_ASSISTANT = "GOTO_ASSISTANT";
	public const string GOTO_WORLDMAP = "GOTO_WORLDMAP";
	public const string GOTO_STRATEGY = "GOTO_STRATEGY";
	public const string GOTO_COMPARETEAM = "GOTO_COMPARETEAM";
	public const string GOTO_MATCHREWARD = "GOTO_MATCHREWARD";
	public const string GOTO_PREV_FROM_MATCH = "GOTO_PREV_FROM_MATCH";
	/// <summary>
	/// GOTO_ keys name the state to change to when a screen is opened from elsewhere, and SCREEN_
	/// keys name the screen states themselves. Both kinds are plain strings handed to the
	/// controller, so a key with no registered state is not caught until it is used.
	/// </summary>
	public const string GOTO_CARDCONTROL = "GOTO_CARDCONTROL";
	public const string GOTO_PLAYERINFO = "GOTO_PLAYERINFO";
	public const string GOTO_EQUIPMENT = "GOTO_EQUIPMENT";
	public const string GOTO_TRAINPLAYER = "GOTO_TRAINPLAYER";
	public const string GOTO_CHANGELINEUP = "GOTO_CHANGELINEUP";
	public const string GOTO_MYSTERIOUSCARD = "GOTO_MYSTERIOUSCARD";
	public const string GOTO_FANSINFO = "GOTO_FANSINFO";
	public const string GOTO_GOLDCUP = "GOTO_GOLDCUP";
	public const string GOTO_CREATETEAM = "GOTO_CREATETEAM";

	//  screens
	public const string SCREEN_STADIUM = "SCREEN_STADIUM";
	public const string SCREEN_MANAGETEAM = "SCREEN_MANAGETEAM";
	public const string SCREEN_SEASON = "SCREEN_SEASON";
	public const string SCREEN_PVP_START = "SCREEN_PVP_START";
	public const string SCREEN_PVP_SEARCH = "SCREEN_PVP_SEARCH";
	public const string SCREEN_MESSAGE = "SCREEN_MESSAGE";
	public const string SCREEN_RANKING = "SCREEN_RANKING";
	public const string SCREEN_STRATEGY = "SCREEN_STRATEGY";
	public const string SCREEN_STORE = "SCREEN_STORE";
	public const string SCREEN_SELL = "SCREEN_SELL";
	public const string SCREEN_MATCHINTRO = "SCREEN_MATCHINTRO";
	public const string SCREEN_MATCHOPTION = "SCREEN_MATCHOPTION";
	public const string SCREEN_MATCHREWARD = "SCREEN_MATCHREWARD";
	public const string SCREEN_WORLDMAP = "SCREEN_WORLDMAP";
	public const string SCREEN_PERSONALINFO = "SCREEN_PERSONALINFO";
	public const string SCREEN_ASSISTANT = "SCREEN_ASSISTANT";
	public const string SCREEN_COMPARETEAM = "SCREEN_COMPARETEAM";
	/// <summary>
	/// CardContorlPanelScreenState uses this key, spelled as it is here, both as its name and as
	/// the takeState key for its next state. Any code that links a next state to it must use this
	/// exact text.
	/// </summary>
	public const string SCREEN_CARDCONTORLPANEL = "SCREEN_CARDCONTORLPANEL";
	public const string SCREEN_PLAYERINFOSCREEN = "SCREEN_PLAYERINFOSCREEN";
	public const string SCREEN_EVOLVEPLAYER = "SCREEN_EVOLVEPLAYER";
	public const string SCREEN_EQUIPMENTSCREEN = "SCREEN_EQUIPMENTSCREEN";
	public const string SCREEN_TRAINPLAYER = "SCREEN_TRAINPLAYER";
	/// <summary>
	/// ChangeLineUpScreenState checks this key on every update and changes state only when
	/// takeState returns a value. While nothing is linked, the change lineup screen stays up.
	/// </summary>
	public const string SCREEN_CHANGELINEUP = "SCREEN_CHANGELINEUP";
	/// <summary>
	/// CardAppraiseScreenState polls this key the same way, so the appraise screen stays until some
	/// code links a next state under it.
	/// </summary>
	public const string SCREEN_CARDAPPRAISE = "SCREEN_CARDAPPRAISE";
	public const string SCREEN_FANSINFO = "SCREEN_FANSINFO";
	public const string SCREEN_GOLDCUP = "SCREEN_GOLDCUP";
	public const string SCREEN_CREATETEAM = "SCREEN_CREATETEAM";

	//  server calls
	public const string CREATE_TEAM = "CREATE_TEAM";
	public const string GET_STATIC_DATA = "GET_STATIC_DATA";
	public const string GET_PROMOTION = "GET_PROMOTION";
	public const string GET_ACTIVITY = "GET_ACTIVITY";
	public const string GET_DECK = "GET_DECK";
	public const string GET_LINEUP = "GET_LINEUP";
	public const string SET_LINEUP = "SET_LINEUP";
	public const string REFRESH_RATING = "REFRESH_RATING";
	public const string REFRESH_DECK = "REFRESH_DECK";
	public const string REFRESH_DECK_CARD = "REFRESH_DECK_CARD";
	public const string REFRESH_SELL = "REFRESH_SELL";
	public const string GET_STOREDATA = "GET_STOREDATA";
	public const string CHECK_BUY_ITEM = "CHECK_BUY_ITEM";
	public const string BUY_ITEM = "BUY_ITEM";
	public const string PICK_ITEM = "PICK_ITEM";
	public const string ADD_ENERGY = "ADD_ENERGY";
	public const string BUY_ENERGY = "BUY_ENERGY";
	public const string GET_WORLDMAP = "GET_WORLDMAP";
	public const string GET_MESSAGE = "GET_MESSAGE";
	public const string GET_BATTLE_REPORT = "GET_BATTLE_REPORT";
	public const string GET_MY_GROUP = "GET_MY_GROUP";
	public const string GET_TOP_TEAM = "GET_TOP_TEAM";
	public const string GET_PLAYER_ATTR_LIST = "GET_PLAYER_ATTR_LIST";
	public const string GET_PERSONAL_INFO = "GET_PERSONAL_INFO";
	public const string GET_ASSISTANT = "GET_ASSISTANT";
	public const string GET_LEAGUENPCINFO = "GET_LEAGUENPCINFO";
	public const string GET_LEAGUEINFO = "GET_LEAGUEINFO";
	public const string GET_PVPINFO = "GET_PVPINFO";
	public const string GET_PLAYER = "GET_PLAYER";
	public const string GET_ALLCARD = "GET_ALLCARD";
	public const string GET_MYSTERIOUSCARD = "GET_MYSTERIOUSCARD";
	public const string GET_FANSINFO = "GET_FANSINFO";
	public const string GET_REGULARLEAGUE = "GET_REGULARLEAGUE";
	public const string GET_PLAYOFFLEAGUE = "GET_PLAYOFFLEAGUE";

	//  cards
	public const string EVOLVE_CARDS = "EVOLVE_CARDS";
	public const string ENHANCE_CARD_V2 = "ENHANCE_CARD_V2";
	public const string TAKEOFF_GEAR_CARD_V2 = "TAKEOFF_GEAR_CARD_V2";
	public const string TRAIN_CARD = "TRAIN_CARD";
	public const string SELL_CARD = "SELL_CARD";
	public const string PREVIEW_EVOLVE = "PREVIEW_EVOLVE";
	public const string PREVIEW_TRIAN = "PREVIEW_TRIAN";

	//  match
	public const string START_MATCH = "START_MATCH";
	public const string END_MATCH = "END_MATCH";
	public const string START_PVP = "START_PVP";
	public const string END_PVP = "END_PVP";
	public const string ENTER_MATCH_STATE = "ENTER_MATCH_STATE";
	public const string ENTER_DRILL_STATE = "ENTER_DRILL_STATE";
	public const string IN_MATCH_STATE = "IN_MATCH_STATE";
	public const string PAUSE_MATCH_STATE = "PAUSE_MATCH_STATE";
	public const string MATCH_BUY_BOOSTS = "MATCH_BUY_BOOSTS";

	public GameState()
	{
	}

	/// <summary>
	/// Subclasses call base.enter first and then set up their visit. The screen states wipe the
	/// current and over layers before showing their screen, and ErrorState clears m_closed here
	/// because the same instance is reused on its next visit.
	/// </summary>
	public virtual void enter(GameController p_gameController)
	{
	}

	/// <summary>
	/// The screen and error states call base.update and then ask takeState for a next state,
	/// changing state only when one is found. ErrorState waits for its close flag before asking.
	/// Nothing here depends on p_time.
	/// </summary>
	public virtual void update(GameController p_gameController, int p_time)
	{
	}

	/// <summary>
	/// ErrorState overrides this to clear game.error when it is left, so the next visit starts
	/// without the previous message.
	/// </summary>
	public virtual void exit(GameController p_gameController)
	{
	}
}
