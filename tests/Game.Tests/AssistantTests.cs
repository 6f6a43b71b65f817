/*
 * These tests start a game session at the stadium, open the assistant from the navigation bar and
 * tap through its tabs by their localized labels. Each test then checks either the text on screen
 * or the user's wallet and deck held in s.game.
 */
using Xunit;

/// <summary>
/// The assistant from the navigation bar's home button: its tasks and their rewards, and the
/// gift code.
/// </summary>
public class AssistantTests
{
	/// <summary>
	/// Opens the assistant and waits for the tab's label to appear. It then runs s.host.wait(30)
	/// and only after that taps the tab, so the wait sits between the label showing up and the tap.
	/// </summary>
	private static void openTab(GameSession s, string p_tab)
	{
		s.tap(Localization.getString("TXT_NAV_ASSISTANT"));
		s.waitFor(Localization.getString(p_tab));
		s.host.wait(30);
		s.tap(Localization.getString(p_tab));
	}

	[Fact]
	public void ADoneTaskPaysItsRewardOnceAndStaysCollected()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			// The match is won before the assistant opens, so the task already counts as done when
			// its list loads.
			LeagueTests.winMatches(1);
			openTab(s, "TXT_TAB_ACHIEVEMENTS");
			s.waitFor("First Win");
			s.tap(Localization.getString("TXT_ASSISTANT_RECEIVE"));
			s.waitFor(Localization.getString("TXT_REWARD_RECEIVE_SUCCESS"));
			Assert.Equal(60, s.game.user.wallet.diamond);
			// Dismissing the message leaves the row showing TXT_GIFT_OBTAINED in place of the
			// receive button.
			s.tap("OK");
			s.waitFor(Localization.getString("TXT_GIFT_OBTAINED"));
			Assert.False(s.shows(Localization.getString("TXT_ASSISTANT_RECEIVE")));

			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor(Localization.getString("TXT_NAV_ASSISTANT"));
			openTab(s, "TXT_TAB_ACHIEVEMENTS");
			s.waitFor("First Win");
			Assert.True(s.shows(Localization.getString("TXT_GIFT_OBTAINED")));
			// The balance is still 60 after the tab is reopened, which shows the reward was paid
			// only once.
			Assert.Equal(60, s.game.user.wallet.diamond);
		}
	}

	[Fact]
	public void AGiftCodeIsRedeemedOnceAnEmptyOrUsedOneShowsItsMessage()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			openTab(s, "TXT_TAB_ACTIVITIES");
			s.waitFor("Gift Code");
			// The first exchange is tapped with the code field still empty, so the tips message is
			// expected.
			s.tap(Localization.getString("TXT_ASSISTANT_EXCHANGE"));
			s.waitFor(Localization.getString("TXT_INPUT_REEDEM"));
			Assert.True(s.shows(Localization.getString("TXT_LABEL_TIPS")));
			s.tap("OK");
			s.host.wait(30);
			// The field is tapped first so the typed text goes into it.
			s.tap(Localization.getString("TXT_INPUT_REEDEM"));
			s.host.wait(5);
			s.host.text("WELCOME");
			s.host.wait(5);
			s.tap(Localization.getString("TXT_ASSISTANT_EXCHANGE"));
			s.waitFor(Localization.getString("TXT_LABEL_PICKGIFTSUCCESS"));
			s.tap("OK");
			s.host.wait(30);
			s.tap(Localization.getString("TXT_ASSISTANT_EXCHANGE"));
			s.waitFor(Localization.getString("TXT_GIFTERROR_CODEHASBEENUSED"));
		}
	}

	[Fact]
	public void AScoutedPlayerIsShownOnTheSwipedCardAndCanBeSigned()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			int before = s.game.user.deck.deck.length;
			// the assistant opens on its scouting tab
			s.tap(Localization.getString("TXT_NAV_ASSISTANT"));
			s.waitFor(Localization.getString("TXT_BUTTON_SCOUT"));
			s.host.wait(30);
			s.tap(Localization.getString("TXT_BUTTON_SCOUT"));
			s.host.wait(150);
			// This tap goes to a fixed screen point rather than to a label.
			s.host.tap(155, 393);
			s.waitFor(Localization.getString("TXT_BUTTON_SIGN"));
			s.tap(Localization.getString("TXT_BUTTON_SIGN"));
			s.waitFor(Localization.getString("TXT_SIGN_SUCCESS"));
			// the deck is then fetched again from the server
			s.host.wait(60);
			// The test checks the exact balance after signing, not its change from the starting
			// balance.
			Assert.Equal(2000, s.game.user.wallet.igc);
			Assert.Equal(before + 1, s.game.user.deck.deck.length);
		}
	}
}
