using System;
using UnityEngine;

[System.Serializable]
public class GameServerPath : MonoBehaviour {
	/// <summary>
	/// Paths are relative to the game server host and are appended to it. AUG_HOME is the
	/// exception: it is a full URL to a separate portal, and the AUG_ paths below go with it.
	/// </summary>
	public static string START_AUTH = "/user/oauth/start";
	public static string CHECK_AUTH = "/user/oauth/check";
	public static string GET_AUTH = "/user/oauth/authorized";
	public static string EVENT = "/v2/task";
	public static string SERVER_LIST = "/v2/gameserver";
	public static string UPGRADE_ACCOUNT = "/upgrade";
	public static string GET_STATIC_DATA = "/v2/static-data";
	public static string ADD_ENERGY = "/user/energy/add";
	/// <summary>
	/// Fields are static and not readonly, so any code may repoint a path at runtime. The
	/// unversioned and /v2 forms of the same call both stay listed because the server exposes both.
	/// </summary>
	public static string START_LEAGUE_MATCH = "/league-match/start"; 
	public static string END_LEAGUE_MATCH = "/league-match/end";
	public static string GET_LEAGUE_NPC_INFO = "/v2/league-match";
	public static string START_LEAGUE_MATCH_V2 = "/v2/league-match/start";
	public static string END_LEAGUE_MATCH_V2 = "/v2/league-match/end";
	public static string USE_BOOST = "/v2/useBoosts";
	public static string RESET_GAMETIME = "/resetGameTime";
	/// <summary>
	/// Some paths end with a slash and others do not. The trailing slash is part of the value, so
	/// keep each one exactly as it is when building a URL from it.
	/// </summary>
	public static string CHECK_TEAMNAME = "/checkTeamName/";
	public static string UPDATE_TEAM = "/v2/updateTeam/";
	public static string START_TRAINING = "/training/start";
	public static string END_TRAINING = "/training/end";
	public static string BUY_ITEM = "/v2/buyItem/";
	public static string BUY_ITEM_FROM_APPLE = "/v2/buyItemInAppStore";
	public static string BUY_ITEM_FROM_ALI = "/v2/buyItemInAlipay";
	public static string BUY_ITEM_FROM_HUAWEI = "/v2/buyItemFromHuawei";
	public static string CHECK_BUY_ITEM = "/buyItem/check";
	public static string PURCHASE_ITEM_OPEN_TRANSACTION = "/user/transaction/update";
	public static string GET_UNFINISHED_INVOICE = "/user/invoiceid/list";
	/// <summary>
	/// AppStoreProxy appends this to Environment.getHost() and then adds a query string for the web
	/// payment page.
	/// </summary>
	public static string CREATE_PAYMENT = "/basketballmobile/create-payment.action";
	/// <summary>
	/// This is sent to the pay service as its notifyUrl, as host plus path. The server, not the
	/// client, receives the payment result here.
	/// </summary>
	public static string HUAWEI_NOTIFY = "/basketballmobile/payment-down-huawei.action";
	public static string FTE_UPDATE = "/fte/update";
	public static string GET_PROMOTION = "/v2/promotion/get";
	public static string GET_MESSAGE = "/v2/messageList";
	public static string GET_MESSAGE_INFO = "/v2/messageDetail";
	/// <summary>
	/// The same path serves both lists. The request's type field selects which one, and MockService
	/// uses the same rule.
	/// </summary>
	public static string GET_BATTLE_REPORT = "/v2/battleReport";	//type = 0 :offend; 1:defense
	public static string GET_MY_GROUP = "/v2/groupTeamRanking";
	public static string GET_TOP_TEAM_RANKING = "/v2/topTeamRanking";
	public static string GET_TOP_PLAYER_RANKING = "/v2/topPlayerRanking";
	public static string AUG_HOME = "http://www.portal.example:8080/gameportal";
	public static string AUG_LOGIN = "/user/login";
	public static string AUG_GET_USER_INFO = "/api/getuserdetail";
	public static string AUG_GET_USER_FRIENDS = "/friend/site/list";
	public static string GIFT_PACK = "/giftpack";
	public static string GIFT_CODE = "/giftcode/receive";	
	public static string GIFT_PICK = "/v2/giftpack/receive";
	public static string BOX_OPEN = "/giftbox/open";
	public static string GET_SOCIAL_ACCOUNTS = "/accounts"; 
	public static string SOCIAL_PUBLISH = "/publish/"; 
	public static string SOCIAL_PUBLISH_IMG = "/publish/img"; 
	public static string SERVER_TIME = "/v2/server-time";
	public static string LOGIN_POST_V2 = "/v2/login";

	
	/** New API **/
	public static string BUY_ENERGY = "/v2/buyEnergy"; //to buy activity drink to restore energy
	public static string LEAGUEMAP = "/v2/leagueMap"; //to get leagues' data, include sum and detail
	public static string LEAGUEINFO = "/v2/leagueInfo"; //to get one league's detail info

    // PVP
    public static string GET_PVP = "/v2/pvp/search";
    public static string START_PVP = "/v2/pvp/start";
    public static string END_PVP = "/v2/pvp/end";

	/** Activity and user related */
	public static string GET_PERSONAL_INFO = "/v2/personalInfo";	//to get personal info.
	public static string GET_ACTIVITYS = "/v2/assistant";	//to get activity list.
	public static string RECEIVE_REWARD = "/v2/obtainReward";	//to receive reward from activity
	public static string SCOUT_SEARCH = "/v2/scoutSearch";	//to get scount cards
	public static string SIGNING_CARD = "/v2/scoutSign";	//to get a new card
	public static string DROP_CARD = "/v2/scoutDrop";	//to drop the selected card
	public static string LEAGUEPROGRESS = "/v2/leagueProgress";	//to get league progress data
	public static string PLAYOFFPROGRESS = "/v2/playoffProgress";	//to get defense league promotion progress data
	public static string STARTLEAGUE = "/v2/startLeague";	//to start the schedule league match
	
	
	
	/** Player and card related **/
	public static string GET_ITEMS = "/v2/getStoreItemList/";	//to get the store item list.
	public static string SELL_CARD = "/v2/card/sell";	//to sell cards.
	public static string REFRESH_ENERGY = "/v2/user/energy/refresh";	//to refresh client's energy number
	public static string EVOLVE_CARD = "/v2/card/evolveCard/";	//to evolve a selected card.
	public static string GET_CARDS = "/v2/card/getUserCards/";	//to get card list from server
	public static string USE_CARD = "/v2/card/useCard/";		//set the card using status
	public static string SET_CARDS = "/v2/card/setPlayerCards/";	//to change the card sequence
	public static string EQUIP_GEAR_CARDS = "/v2/card/equipGearCard";	//to equip a gear card to a player.
	public static string TAKEOFF_GEAR_CARDS = "/v2/card/takeOffGearCard/";	//to takeoff a gear card from a player
	public static string SET_LINEUP = "/v2/card/setLineup/";	//to set the lineup
	public static string GET_PLAYER_STATS = "/v2/player/stats";	//to get player's stats
	public static string TRAIN_PLAYER = "/v2/player/training";	//train a player
	public static string PREVIEW_EVOLVE = "/v2/card/previewEvolveCard";
	public static string PREVIEW_TRIAN = "/v2/card/previewTraining";
	
	/** Pvp **/
	public static string GET_FANS_INFO = "/v2/pvpSeasonSummary";	//get information of fans
	
	/** Misc **/
	public static string SHARE_TASK = "/v2/doSharingTask";	//post the share complete msg to server
	
	/** Mysterious Card **/
	public static string MYSTERIOUS_CARDS = "/v2/card/mysteriousCards";
	
	public static string OPEN_MYSTERIOUS_CARD = "/v2/card/openMysteriousCard";
}
