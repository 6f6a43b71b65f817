/*
 * Feeds a buy message to the game with BaseService.apiData as its request, and checks that each of
 * the two server error statuses brings up its own popup: an invalid purchase for item 13 and a
 * VIP-level message for item 128.
 */
using System.Collections;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void AServerErrorStatusShowsTheErrorPopupOfTheCaller()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			BaseService.apiData = new Hashtable { { "storeItemId", 13 }, { "type", "client" } };
			session.game.handleMessage(0, GameState.BUY_ITEM);
			session.waitFor("Invalid purchase!");
			session.tap(Localization.getString("TXT_LABEL_CLOSE"));
			session.host.wait(1);
			Assert.False(session.shows("Invalid purchase!"));

			BaseService.apiData = new Hashtable { { "storeItemId", 128 }, { "type", "client" } };
			session.game.handleMessage(0, GameState.BUY_ITEM);
			session.waitFor(Localization.getString("TXT_VIP_LEVEL_NOT_ENOUGH"));
		}
	}
}
