using System.Collections;
using Xunit;

public class TeamManagementTests
{
	private static string text(string p_key)
	{
		return Localization.getString(p_key);
	}

	/// <summary>A new player with the starter roster, from the navigation bar's Lineup to the card control panel.</summary>
	private static GameSession toPanel()
	{
		GameSession s = new GameSession();
		s.login();
		TutorialTests.createTeam(s);
		s.tap(text("TXT_NAV_LINEUP"));
		s.waitFor(text("TXT_BUTTON_EDITTEAM"));
		return s;
	}

	private static bool inLineup(GameSession p_session, int p_cardId)
	{
		foreach (Card card in p_session.game.user.deck.lineup)
		{
			if (card.id == p_cardId)
				return true;
		}
		return false;
	}

	[Fact]
	public void AStarterIsSwappedWithTheBenchPlayerOfHisPositionAndTheLineupShowsHim()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_NAV_LINEUP"));
			s.waitFor("Marcus Hill");
			Assert.False(s.shows("Kevin Reyes"));
			s.tap("Marcus Hill");
			s.waitFor("Kevin Reyes");
			s.tap("Kevin Reyes");
			s.host.wait(5);
			s.tap(text("TXT_BUTTON_CONFIRM"));
			s.waitFor("UIData/Lineup/Court_Background");
			Assert.False(s.shows("Marcus Hill"));
			Assert.True(inLineup(s, 6));
			Assert.False(inLineup(s, 1));
		}
	}

	[Fact]
	public void PlayerInfoListsTheStartersFirstThenTheBenchStrongestFirstAndShowsTheChosenPlayersStats()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_BUTTON_PLAYERINFO"));
			s.waitFor(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.tap(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.waitFor("Sam Okafor");
			UISwipeList list = s.game.getUI().findOverScreenByName("ChooseCardPopup").getView("swipelist") as UISwipeList;
			string order = "";
			foreach (Card card in list.data)
				order += card.id + " ";
			Assert.Equal("1 2 3 4 5 8 7 6 ", order);
			s.tap("Sam Okafor");
			s.waitFor("0/0");
			// the stats request answers before the session ends (the service outlives a session)
			s.host.wait(30);
			Assert.True(s.shows("Sam Okafor"));
			Assert.False(s.shows(text("TXT_BUTTON_CHOOSEPLAYER")));
		}
	}

	[Fact]
	public void EquipAllPutsTheStarterGearOnThePlayerWithItsBonusesAndTakeOffAllReturnsItToTheDeck()
	{
		using (GameSession s = toPanel())
		{
			s.tap(text("TXT_BUTTON_EQUIP"));
			s.waitFor(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.tap(text("TXT_BUTTON_CHOOSEPLAYER"));
			s.waitFor("Marcus Hill");
			s.tap("Marcus Hill");
			s.waitFor("58");
			s.tap(text("TXT_BUTTON_EQUIPALL"));
			s.waitFor("+2");
			s.host.wait(30);
			PlayerCard marcus = s.game.user.deck.lineup[0] as PlayerCard;
			Assert.Equal("Marcus Hill", marcus.name);
			Assert.Equal(new int[] { 9, 10, 11 }, new int[] { marcus.headCard.id, marcus.armsCard.id, marcus.shoesCard.id });
			Assert.Equal(3, s.game.user.deck.deck.length);

			s.tap(text("TXT_BUTTON_TAKEOFFALL"));
			s.host.wait(30);
			Assert.False(s.shows("+2"));
			Assert.Null(marcus.headCard);
			Assert.Equal(6, s.game.user.deck.deck.length);
			s.tap(text("TXT_BUTTON_TAKEOFFALL"));
			s.waitFor(text("TXT_NO_EQUIPMENTS_TO_TAKEOFF"));
		}
	}
}
