/*
 * Builds the stadium screen: it loads its layout, fills the shared bottom navigation bar with six
 * buttons that switch game state plus a home button, and seeds the bar's ticker. On the first
 * showing it also opens the notice screen over itself. The nav bar comes from the game UI, so this
 * window configures it and disposes it as part of its own dispose.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StadiumScreen : UIWindow
{
	private Game m_game;

	public StadiumScreen(Game p_game) : base()
	{
		this.m_game = p_game;
		this.parseFile("UIData/StadiumScreen");
		base.name = "StadiumScreen";
		this._setNavBar2();
		this._setupLocals();
	}

	private void _setNavBar2()
	{
		NavigationBarBottom navBar2 = this.m_game.getUI().getNavBar2();
		navBar2.setButton1("消息", false, GameState.GOTO_MESSAGE, false);
		navBar2.setButton2("阵容", false, GameState.GOTO_CARDCONTROL, false);
		navBar2.setButton3("联赛", false, GameState.GOTO_WORLDMAP, false);
		navBar2.setButton4("攻略", false, GameState.GOTO_STRATEGY, false);
		navBar2.setButton5("排行榜", false, GameState.GOTO_RANKING_V2, false);
		// Written into the shared API data next to the store button, and it stays there for any
		// later reader of storeCategory.
		BaseService.apiData["storeCategory"] = 10;
		navBar2.setButton6("商店", false, GameState.GOTO_STORE, false);
		navBar2.setHomeButton(GameState.GOTO_ASSISTANT);
		TickerBar ticker = navBar2.ticker;
		User user = this.m_game.user;
		// Replaces the ticker's strings with the welcome tip plus an empty entry, dropping any
		// strings set before.
		ticker.strings = new string[] { Localization.getString("TXT_TIPS_WELCOME"), string.Empty };
		UnityScript.Lang.Array tickers = PromotionUtil.getTickers();
		IEnumerator tickerEnumerator = UnityRuntimeServices.GetEnumerator(tickers);
		// Each promotion ticker is coerced to a string and registered as a once-only string.
		while (tickerEnumerator.MoveNext())
		{
			object tickerEntry = tickerEnumerator.Current;
			object coercedTicker = (!(tickerEntry is string) ? RuntimeServices.Coerce(tickerEntry, typeof(string)) : tickerEntry);
			string str = (string)coercedTicker;
			ticker.addOnceString(str);
			UnityRuntimeServices.Update(tickerEnumerator, str);
		}
		// Then every key in the once-string map, including any registered before this call, is
		// added to the regular rotation.
		IEnumerator onceKeyEnumerator = UnityRuntimeServices.GetEnumerator(ticker.onceStringMap.Keys);
		while (onceKeyEnumerator.MoveNext())
		{
			object onceKey = onceKeyEnumerator.Current;
			object coercedOnceKey = (!(onceKey is string) ? RuntimeServices.Coerce(onceKey, typeof(string)) : onceKey);
			string str1 = (string)coercedOnceKey;
			ticker.addString(str1);
			UnityRuntimeServices.Update(onceKeyEnumerator, str1);
		}
	}

	private void _setupLocals()
	{
		this.showNotes();
	}

	private void showNotes()
	{
		// The notice screen opens over this one only while its static first-show flag is set, and
		// the returned screen is not used further.
		if (NoticeScreen.s_isFirstShow)
		{
			NoticeScreen noticeScreen = this.m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_SCREEN) as NoticeScreen;
		}
	}

	public virtual void showMessageNotice()
	{
		NavigationBarBottom navBar2 = this.m_game.getUI().getNavBar2();
		navBar2.showMessageNotice();
	}

	public virtual void showAssistantNotice()
	{
		NavigationBarBottom navBar2 = this.m_game.getUI().getNavBar2();
		navBar2.showAssistantNotice();
	}

	public override void dispose()
	{
		// The shared nav bar is disposed before the window itself.
		NavigationBarBottom navBar2 = this.m_game.getUI().getNavBar2();
		navBar2.dispose();
		base.dispose();
	}

	public override void update()
	{
		base.update();
	}
}
