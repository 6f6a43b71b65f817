using System.Collections;
using Xunit;

public class ServiceTests
{
	/// <summary>Steps frames until the call's answer reached its callback; the answer's jsonResponse.</summary>
	private static Hashtable answer(GameSession p_session, HttpRequest p_call, ref string p_text)
	{
		for (int i = 0; i < 600 && null == p_text; i++)
		{
			p_session.host.wait(1);
		}
		Assert.Equal(HttpRequestStatus.COMPLETE, p_call.status);
		return (MiniJSON.MiniJSON.jsonDecode(p_text) as Hashtable)["jsonResponse"] as Hashtable;
	}

	[Fact]
	public void AShortRunOfTheServicesLogsANewGuestInAndReadsStaticData()
	{
		using (GameSession session = new GameSession())
		{
			session.waitFor(Localization.getString("TXT_BUTTON_LOGIN"));
			BaseService service = ServiceLayer.getService();
			string loginText = null;
			string staticText = null;

			Hashtable request = new Hashtable { { "facebookId", "guest-services" }, { "facebookName", "Guest" }, { "isGuest", 1 } };
			Hashtable login = answer(session, service.login(request, delegate(string p_text) { loginText = p_text; }), ref loginText);
			Assert.Equal(ServiceLayer.SERVER_SUCCESS, System.Convert.ToInt32(login["statusCode"]));
			Assert.True(System.Convert.ToInt32((login["response"] as Hashtable)["userId"]) > 0);

			Hashtable data = answer(session, service.getStaticData(null, delegate(string p_text) { staticText = p_text; }), ref staticText);
			Assert.Equal(ServiceLayer.SERVER_SUCCESS, System.Convert.ToInt32(data["statusCode"]));
			Assert.NotEmpty((data["response"] as Hashtable)["experienceTableOfTeam"] as ArrayList);
		}
	}

	[Fact]
	public void AServerErrorStatusShowsTheErrorPopupOfTheCallerAndAMoneyPurchaseGivesNothing()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			User user = session.game.user;
			int diamonds = user.wallet.diamond;

			BaseService.apiData = new Hashtable { { "storeItemId", 13 }, { "type", "client" } };
			session.game.handleMessage(0, GameState.BUY_ITEM);
			session.waitFor("Invalid purchase!");
			Assert.Equal(diamonds, user.wallet.diamond);
			session.tap(Localization.getString("TXT_LABEL_CLOSE"));
			session.host.wait(1);
			Assert.False(session.shows("Invalid purchase!"));

			BaseService.apiData = new Hashtable { { "storeItemId", 128 }, { "type", "client" } };
			session.game.handleMessage(0, GameState.BUY_ITEM);
			session.waitFor(Localization.getString("TXT_VIP_LEVEL_NOT_ENOUGH"));
			Assert.Equal(diamonds, user.wallet.diamond);
		}
	}
}
