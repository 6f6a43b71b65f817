using System.Collections;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>From the create-team screen to the stadium, as a new player makes the team.</summary>
	internal static void createTeam(GameSession p_session)
	{
		p_session.waitFor(Localization.getString("TXT_TITLE_CREATETEAM"));
		p_session.host.tap(230, 185);
		p_session.host.wait(5);
		p_session.host.text("Hoopers");
		p_session.host.wait(10);
		p_session.host.tap(840, 598);
		p_session.host.wait(100);
		p_session.host.tap(480, 420);
		p_session.waitFor(Localization.getString("TXT_TIPS_WELCOME"));
	}

	/// <summary>The steps the server still holds for the player, as its answer to an empty fteUpdate.</summary>
	private static string pendingOnServer(GameSession p_session)
	{
		string answer = null;
		Hashtable request = new Hashtable();
		request["userId"] = p_session.game.user.userId;
		request["progressId"] = string.Empty;
		ServiceLayer.getService().fteUpdate(request, (string p_answer) => { answer = p_answer; });
		for (int i = 0; i < 300 && null == answer; i++)
		{
			p_session.host.wait(1);
		}
		return ((MiniJSON.MiniJSON.jsonDecode(answer) as Hashtable)["jsonResponse"] as Hashtable)["response"] as string;
	}

	[Fact]
	public void ANewPlayersFirstStartShowsTheFirstStepItsCloseEndsItAndARestartResumesAfterIt()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			createTeam(session);
			session.waitFor(Localization.getString("TXT_GUIDE_1"));
			session.tap("UIData/Common/Btn_Close");
			session.host.wait(10);
			Assert.False(session.shows(Localization.getString("TXT_GUIDE_1")));

			// A later start on the same device (the account cache in the data dir) and server.
			string dataPath = Application.persistentDataPath;
			Engine.reset();
			session.host = new GameHost(dataPath);
			session.host.m_frameMilliseconds = 5;
			session.login();
			session.waitFor(Localization.getString("TXT_TIPS_WELCOME"));
			session.host.wait(30);
			Assert.StartsWith("2,3,", session.game.user.fte);
			Assert.False(session.shows(Localization.getString("TXT_GUIDE_1")));
		}
	}

	[Fact]
	public void AStepWithTheContinueButtonEndsOnATapAnywhereAndOnlyItsIdIsReported()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			createTeam(session);
			session.waitFor(Localization.getString("TXT_GUIDE_1"));
			session.tap("UIData/Common/Btn_Close");
			// The power-up step waits on the stadium for the second league round.
			Hashtable round = new Hashtable();
			round["leagueRound"] = 2;
			session.game.user.currentLeagueInfo.assignVo(round);
			session.waitFor(Localization.getString("TXT_GUIDE_21"));
			Assert.True(session.shows(Localization.getString("TXT_LABEL_TAPTOCONTINUE")));
			session.host.tap(100, 300);
			session.host.wait(10);
			Assert.False(session.shows(Localization.getString("TXT_GUIDE_21")));
			Assert.Equal("2,3,4,6,7,8,9,10,11,12,13,14,15,16,19,20,21,22", pendingOnServer(session));
		}
	}
}
