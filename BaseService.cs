/*
 * Every server method here turns into one call to call() with the request table, the callback and
 * a fixed GameServerPath constant, so a subclass only has to override call() to change how all of
 * them send. Each Action<string> overload wraps its method in a ServiceCallback and goes through
 * the virtual ICallable overload of the same name, so overriding that overload changes both.
 * Purchases take a separate route: they never reach call() and go to an AppStoreProxy that is made
 * on first use. The game property should be set before the first purchase, because the proxy is
 * built with whatever game is set at that moment.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// The game's calls to its server. Each call takes the request hashtable and a callback that gets
/// the reply text; the path it goes to is the GameServerPath of the same name. This base class
/// sends nothing (call answers null): RemoteService sends over HTTP, MockService answers from
/// files. apiData is a shared table the screens and states leave request data in for each other.
/// </summary>
[System.Serializable]
public class BaseService : IService {
	/// <summary>
	/// Static, so one table is shared by every service instance, including subclasses; nothing in
	/// this class reads, writes or clears it.
	/// </summary>
	public static Hashtable apiData = new Hashtable();
	
	/// <summary>
	/// Set through the game property; appStore() also passes it to the AppStoreProxy when it first
	/// makes one.
	/// </summary>
	private Game m_game;
	/// <summary>
	/// Stays null until the first purchaseItem call; appStore() then creates it once and never
	/// replaces it.
	/// </summary>
	private AppStoreProxy m_appStore;
	
	/// <summary>
	/// Sets nothing, so game stays null until a caller assigns it.
	/// </summary>
	public BaseService() {
	}
	
	/// <summary>
	/// A new value here does not reach an AppStoreProxy that was already made, since appStore()
	/// builds the proxy only once.
	/// </summary>
	public virtual Game game {
		get { return m_game; }
		set { m_game = value; }
	}
	
	/// <summary>
	/// Called every frame by the game.
	/// </summary>
	public virtual void update() {
	}
	
	/// <summary>
	/// Sends one request to p_path; the subclass that talks to a server overrides this.
	/// </summary>
	protected virtual HttpRequest call(string p_path, Hashtable p_hash, ICallable p_callback) {
		// In this base class every server method therefore returns null and its callback is never
		// called, so callers have to cope with a null request.
		return null;
	}
	
	// user and login
	public virtual HttpRequest login(Hashtable l_hash, ICallable callback) { return call(GameServerPath.LOGIN_POST_V2, l_hash, callback); }
	/// <summary>
	/// Wraps the Action in a ServiceCallback and calls the virtual ICallable overload, so an
	/// override of that overload covers this path too.
	/// </summary>
	public virtual HttpRequest login(Hashtable l_hash, Action<string> callback) { return login(l_hash, new ServiceCallback(callback)); }
	/// <summary>
	/// Has only an ICallable overload; callers with an Action have to wrap it in a ServiceCallback
	/// themselves.
	/// </summary>
	public virtual HttpRequest getServerList(Hashtable l_hash, ICallable callback) { return call(GameServerPath.SERVER_LIST, l_hash, callback); }
	public virtual HttpRequest getServerTime(Hashtable l_hash, ICallable callback) { return call(GameServerPath.SERVER_TIME, l_hash, callback); }
	public virtual HttpRequest getStaticData(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_STATIC_DATA, l_hash, callback); }
	public virtual HttpRequest getStaticData(Hashtable l_hash, Action<string> callback) { return getStaticData(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest getPromotion(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_PROMOTION, l_hash, callback); }
	public virtual HttpRequest getPromotion(Hashtable l_hash, Action<string> callback) { return getPromotion(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest upgradeAccount(Hashtable l_hash, ICallable callback) { return call(GameServerPath.UPGRADE_ACCOUNT, l_hash, callback); }
	/// <summary>
	/// The path is made by joining two constants, with AUG_HOME in front of AUG_LOGIN; the
	/// user-info call below is built the same way.
	/// </summary>
	public virtual HttpRequest loginGamePortal(Hashtable l_hash, ICallable callback) { return call(GameServerPath.AUG_HOME + GameServerPath.AUG_LOGIN, l_hash, callback); }
	public virtual HttpRequest getGamePortalUserInfo(Hashtable l_hash, ICallable callback) { return call(GameServerPath.AUG_HOME + GameServerPath.AUG_GET_USER_INFO, l_hash, callback); }
	public virtual HttpRequest fteUpdate(Hashtable l_hash, ICallable callback) { return call(GameServerPath.FTE_UPDATE, l_hash, callback); }
	public virtual HttpRequest fteUpdate(Hashtable l_hash, Action<string> callback) { return fteUpdate(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest getPersonalInfo(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_PERSONAL_INFO, l_hash, callback); }
	
	// team
	public virtual HttpRequest checkTeamName(Hashtable l_hash, ICallable callback) { return call(GameServerPath.CHECK_TEAMNAME, l_hash, callback); }
	public virtual HttpRequest checkTeamName(Hashtable l_hash, Action<string> callback) { return checkTeamName(l_hash, new ServiceCallback(callback)); }
	/// <summary>
	/// Creating a team sends to the UPDATE_TEAM path rather than to a path named after creation.
	/// </summary>
	public virtual HttpRequest createTeam(Hashtable l_hash, ICallable callback) { return call(GameServerPath.UPDATE_TEAM, l_hash, callback); }
	
	// energy and boosts
	public virtual HttpRequest addEnergy(Hashtable l_hash, ICallable callback) { return call(GameServerPath.ADD_ENERGY, l_hash, callback); }
	public virtual HttpRequest addEnergy(Hashtable l_hash, Action<string> callback) { return addEnergy(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest buyEnergy(Hashtable l_hash, ICallable callback) { return call(GameServerPath.BUY_ENERGY, l_hash, callback); }
	public virtual HttpRequest buyEnergy(Hashtable l_hash, Action<string> callback) { return buyEnergy(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest refreshEnergy(Hashtable l_hash, ICallable callback) { return call(GameServerPath.REFRESH_ENERGY, l_hash, callback); }
	/// <summary>
	/// Sends to USE_BOOST; the Action overload below goes through this method.
	/// </summary>
	public virtual HttpRequest useBoost(Hashtable l_hash, ICallable callback) { return call(GameServerPath.USE_BOOST, l_hash, callback); }
	public virtual HttpRequest useBoost(Hashtable l_hash, Action<string> callback) { return useBoost(l_hash, new ServiceCallback(callback)); }
	
	// store
	public virtual HttpRequest getStoreItemList(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_ITEMS, l_hash, callback); }
	public virtual HttpRequest buyItem(Hashtable l_hash, ICallable callback) { return call(GameServerPath.BUY_ITEM, l_hash, callback); }
	public virtual HttpRequest buyItem(Hashtable l_hash, Action<string> callback) { return buyItem(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest checkBuyItem(Hashtable l_hash, ICallable callback) { return call(GameServerPath.CHECK_BUY_ITEM, l_hash, callback); }
	
	/// <summary>
	/// Pays for an item through the channel's pay service (AppStoreProxy); nothing goes to the game
	/// server until the payment is reported back and the caller sends buyItem.
	/// </summary>
	public virtual void purchaseItem(string itemNumber, ICallable callback, string userId) {
		// Skips call(), so nothing is returned and the outcome comes back only through the
		// callback, once the store reports.
		appStore().purchaseItem(itemNumber, callback, userId);
	}
	
	/// <summary>
	/// Passes otoId to the proxy as it is.
	/// </summary>
	public virtual void purchaseItem(string itemNumber, ICallable callback, string userId, int otoId) {
		appStore().purchaseItem(itemNumber, callback, userId, otoId);
	}
	
	/// <summary>
	/// PurchaseCallback puts the store's reply into (itemId, isSuccess, receipt) order before the
	/// Action sees it.
	/// </summary>
	public virtual void purchaseItem(string itemNumber, Action<string, bool, string> callback, string userId) {
		purchaseItem(itemNumber, new PurchaseCallback(callback), userId);
	}
	
	// cards
	public virtual HttpRequest getCards(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_CARDS, l_hash, callback); }
	/// <summary>
	/// Each card method, like the others, hands the table to call() unchanged; building the request
	/// keys is up to the caller.
	/// </summary>
	public virtual HttpRequest useCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.USE_CARD, l_hash, callback); }
	public virtual HttpRequest setLineup(Hashtable l_hash, ICallable callback) { return call(GameServerPath.SET_LINEUP, l_hash, callback); }
	public virtual HttpRequest sellCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.SELL_CARD, l_hash, callback); }
	public virtual HttpRequest evolveCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.EVOLVE_CARD, l_hash, callback); }
	public virtual HttpRequest previewEvolveCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.PREVIEW_EVOLVE, l_hash, callback); }
	public virtual HttpRequest equipGearCards(Hashtable l_hash, ICallable callback) { return call(GameServerPath.EQUIP_GEAR_CARDS, l_hash, callback); }
	public virtual HttpRequest takeOffGearCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.TAKEOFF_GEAR_CARDS, l_hash, callback); }
	public virtual HttpRequest trainPlayer(Hashtable l_hash, ICallable callback) { return call(GameServerPath.TRAIN_PLAYER, l_hash, callback); }
	/// <summary>
	/// The path constant is named PREVIEW_TRIAN and is used as it stands.
	/// </summary>
	public virtual HttpRequest previewTraining(Hashtable l_hash, ICallable callback) { return call(GameServerPath.PREVIEW_TRIAN, l_hash, callback); }
	public virtual HttpRequest getPlayerStats(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_PLAYER_STATS, l_hash, callback); }
	public virtual HttpRequest getPlayerStats(Hashtable l_hash, Action<string> callback) { return getPlayerStats(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest getMysteriousCards(Hashtable l_hash, ICallable callback) { return call(GameServerPath.MYSTERIOUS_CARDS, l_hash, callback); }
	public virtual HttpRequest openMysteriousCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.OPEN_MYSTERIOUS_CARD, l_hash, callback); }
	
	// assistant: tasks, scout, rewards, gifts, messages
	public virtual HttpRequest getEvent(Hashtable l_hash, ICallable callback) { return call(GameServerPath.EVENT, l_hash, callback); }
	public virtual HttpRequest shareTask(Hashtable l_hash, ICallable callback) { return call(GameServerPath.SHARE_TASK, l_hash, callback); }
	public virtual HttpRequest getActivitys(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_ACTIVITYS, l_hash, callback); }
	public virtual HttpRequest receiveReward(Hashtable l_hash, ICallable callback) { return call(GameServerPath.RECEIVE_REWARD, l_hash, callback); }
	public virtual HttpRequest scoutSearch(Hashtable l_hash, ICallable callback) { return call(GameServerPath.SCOUT_SEARCH, l_hash, callback); }
	public virtual HttpRequest signingCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.SIGNING_CARD, l_hash, callback); }
	public virtual HttpRequest dropCard(Hashtable l_hash, ICallable callback) { return call(GameServerPath.DROP_CARD, l_hash, callback); }
	public virtual HttpRequest getGiftCode(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GIFT_CODE, l_hash, callback); }
	public virtual HttpRequest pickItem(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GIFT_PICK, l_hash, callback); }
	public virtual HttpRequest pickItem(Hashtable l_hash, Action<string> callback) { return pickItem(l_hash, new ServiceCallback(callback)); }
	public virtual HttpRequest getMessageList(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_MESSAGE, l_hash, callback); }
	public virtual HttpRequest getMessageDetailInfo(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_MESSAGE_INFO, l_hash, callback); }
	
	// leagues and matches
	public virtual HttpRequest getLeagueMap(Hashtable l_hash, ICallable callback) { return call(GameServerPath.LEAGUEMAP, l_hash, callback); }
	public virtual HttpRequest getLeagueInfo(Hashtable l_hash, ICallable callback) { return call(GameServerPath.LEAGUEINFO, l_hash, callback); }
	public virtual HttpRequest getLeagueNpcInfo(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_LEAGUE_NPC_INFO, l_hash, callback); }
	public virtual HttpRequest leagueProgress(Hashtable l_hash, ICallable callback) { return call(GameServerPath.LEAGUEPROGRESS, l_hash, callback); }
	public virtual HttpRequest playOffProgress(Hashtable l_hash, ICallable callback) { return call(GameServerPath.PLAYOFFPROGRESS, l_hash, callback); }
	public virtual HttpRequest startLeague(Hashtable l_hash, ICallable callback) { return call(GameServerPath.STARTLEAGUE, l_hash, callback); }
	/// <summary>
	/// Matches go to the V2 start and end paths, not the V1 ones.
	/// </summary>
	public virtual HttpRequest startLeagueMatch(Hashtable l_hash, ICallable callback) { return call(GameServerPath.START_LEAGUE_MATCH_V2, l_hash, callback); }
	public virtual HttpRequest endLeagueMatch(Hashtable l_hash, ICallable callback) { return call(GameServerPath.END_LEAGUE_MATCH_V2, l_hash, callback); }
	public virtual HttpRequest startTraining(Hashtable p_hash, ICallable p_callback) { return call(GameServerPath.START_TRAINING, p_hash, p_callback); }
	public virtual HttpRequest endTraining(Hashtable p_hash, ICallable p_callback) { return call(GameServerPath.END_TRAINING, p_hash, p_callback); }
	public virtual HttpRequest getPvp(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_PVP, l_hash, callback); }
	public virtual HttpRequest startPvp(Hashtable l_hash, ICallable callback) { return call(GameServerPath.START_PVP, l_hash, callback); }
	public virtual HttpRequest endPvp(Hashtable l_hash, ICallable callback) { return call(GameServerPath.END_PVP, l_hash, callback); }
	public virtual HttpRequest getFansInfo(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_FANS_INFO, l_hash, callback); }
	
	// rankings and reports
	public virtual HttpRequest getBattleReportList(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_BATTLE_REPORT, l_hash, callback); }
	public virtual HttpRequest getMyGroup(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_MY_GROUP, l_hash, callback); }
	public virtual HttpRequest getTopTeamList(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_TOP_TEAM_RANKING, l_hash, callback); }
	public virtual HttpRequest getTopPlayerList(Hashtable l_hash, ICallable callback) { return call(GameServerPath.GET_TOP_PLAYER_RANKING, l_hash, callback); }
	
	/// <summary>
	/// Lazily creates the proxy on the first purchase and reuses it for all later ones.
	/// </summary>
	private AppStoreProxy appStore() {
		if (null == m_appStore)
			m_appStore = new AppStoreProxy(m_game);
		return m_appStore;
	}
	
	/// <summary>
	/// Hands the store's (itemId, isSuccess, receipt) report to a method that takes them.
	/// </summary>
	private class PurchaseCallback : ICallable {
		/// <summary>
		/// The method that gets the normalised (itemId, isSuccess, receipt) triple.
		/// </summary>
		private Action<string, bool, string> m_handler;
		
		public PurchaseCallback(Action<string, bool, string> p_handler) {
			m_handler = p_handler;
		}
		
		/// <summary>
		/// The branch depends only on the argument count: exactly 3 arguments pass through in
		/// order, any other count takes the second branch. For example, 5 arguments (tradeNo,
		/// tradeId, sign, true, "item7") reach the handler as ("item7", true, sign), so in that
		/// case the receipt is the sign. The bool casts throw if that slot is not a boxed bool, and
		/// fewer than 5 arguments in the second branch throw an index error.
		/// </summary>
		public object Call(object[] p_args) {
			// The iOS store answers with (itemId, isSuccess, receipt); the Android and Huawei ones with
			// (out_trade_no or params, trade_no or requestId, sign, isSuccess, itemId).
			if (3 == p_args.Length)
				m_handler(p_args[0] as string, (bool)p_args[1], p_args[2] as string);
			else
				m_handler(p_args[4] as string, (bool)p_args[3], p_args[2] as string);
			// Returns nothing to the store; whatever the handler does is not reported back.
			return null;
		}
	}
}
