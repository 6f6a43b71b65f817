/*
 * Drives the message screen from the stadium's navigation bar: reading a message, collecting its
 * gift, and the offense and defense battle reports. The PvP report is fed by posting straight to
 * the session's server, not by playing a match. The last test builds a MessageListPanel from
 * hand-made rows with no session, to check how it shortens texts and picks its gift button.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using Xunit;

/// <summary>
/// The message screen from the navigation bar: the messages, a message's detail, its gift, and
/// the offense and defense battle reports.
/// </summary>
public class MessageTests
{
	private const string BADGE = "UIData/NavBar/NavBar_Badge_New";

	[Fact]
	public void ReadingTheMessagesShowsTheirDetailAndClearsTheStadiumsBadge()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			// The new guest has the unread welcome message, so the badge is up before the screen
			// is opened.
			Assert.True(s.shows(BADGE));
			s.tap(Localization.getString("TXT_NAV_MESSAGE"));
			s.waitFor("Welcome");
			s.tap(Localization.getString("TXT_BUTTON_VIEW"));
			s.waitFor("Welcome to the league, coach. Here is a gift to start with.");
			Assert.True(s.shows("Commissioner"));
			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor(Localization.getString("TXT_BUTTON_VIEW"));
			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor(Localization.getString("TXT_NAV_MESSAGE"));
			// The 30 frames give the stadium time to redraw its navigation bar before the badge is
			// checked.
			s.host.wait(30);
			Assert.False(s.shows(BADGE));
		}
	}

	[Fact]
	public void CollectingAMessagesGiftPaysItOnceAndMarksItCollected()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			s.tap(Localization.getString("TXT_NAV_MESSAGE"));
			s.waitFor(Localization.getString("TXT_BUTTON_OBTAIN"));
			s.tap(Localization.getString("TXT_BUTTON_OBTAIN"));
			// The popup lists the gift's lines, 1000 of one and 10 of the other.
			s.waitFor("金币 x 1000\n钻石 x 10\n");
			s.tap("OK");
			// 5000 starting coins + 1000 = "6,000", drawn with a thousands separator.
			s.waitFor("6,000");
			Assert.True(s.shows(Localization.getString("TXT_GIFT_OBTAINED")));
			Assert.False(s.shows(Localization.getString("TXT_BUTTON_OBTAIN")));
			// 50 starting diamonds + 10 = 60.
			Assert.Equal(60, s.game.user.wallet.diamond);
		}
	}

	[Fact]
	public void TheOffenseTabListsThePvpMatchesPlayedAndTheDefenseTabHasNone()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			using (HttpClient client = new HttpClient())
			{
				string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				// GET_PVP and then END_PVP record one offense match, scored 81 to 70, before the
				// screen is opened.
				client.PostAsync(url + GameServerPath.GET_PVP, new FormUrlEncodedContent(new Dictionary<string, string>())).Result.EnsureSuccessStatusCode();
				FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "matchState", "{\"offenseScore\":81,\"defenseScore\":70}" } });
				client.PostAsync(url + GameServerPath.END_PVP, form).Result.EnsureSuccessStatusCode();
			}
			s.tap(Localization.getString("TXT_NAV_MESSAGE"));
			s.waitFor("Welcome");
			s.tap(Localization.getString("TXT_TAB_OFFENSE"));
			s.waitFor("81-70");
			Assert.True(s.shows(Localization.getString("TXT_SHORT_WIN")));
			Assert.True(s.shows("150"));
			s.tap(Localization.getString("TXT_TAB_DEFENSE"));
			s.waitFor(Localization.getString("TXT_NO_MATCH_RECORD"));
		}
	}

	/// <summary>
	/// A row cuts a long title at 14 and a long summary at 44 characters, and its gift id picks the
	/// button: above 0 a gift to collect, -1 one collected, 0 none.
	/// </summary>
	[Fact]
	public void AMessageRowShortensLongTextsAndShowsItsGiftsState()
	{
		// Each row's giftRecordId is given as a double.
		UnityScript.Lang.Array messages = new UnityScript.Lang.Array(new object[] {
			new Hashtable { { "title", "A title longer than fourteen" }, { "summary", new string('s', 50) }, { "giftRecordId", 7.0 } },
			new Hashtable { { "title", "Short" }, { "summary", "Brief" }, { "giftRecordId", -1.0 } },
			new Hashtable { { "title", "Plain" }, { "summary", "No gift" }, { "giftRecordId", 0.0 } },
		});
		MessageListPanel panel = new MessageListPanel(null, messages);
		// "A title longer" is exactly the first 14 characters, and "..." is added after them.
		Assert.Equal("A title longer...", (panel.getView("messageTitle.0,0") as UILabel).text);
		// 50 characters are cut to 44 plus "..."; the short texts stay whole.
		Assert.Equal(new string('s', 44) + "...", (panel.getView("messageSummary.0,0") as UILabel).text);
		Assert.Equal("Short", (panel.getView("messageTitle.1,0") as UILabel).text);
		// For each row, whether the obtain button and the obtained button are up, in that order.
		bool[,] buttons = { { true, false }, { false, true }, { false, false } };
		for (int row = 0; row < 3; row++)
		{
			Assert.Equal(buttons[row, 0], panel.getView("obtainBtn." + row + ",0").visible);
			Assert.Equal(buttons[row, 1], panel.getView("obtainedBtn." + row + ",0").visible);
		}
	}
}
