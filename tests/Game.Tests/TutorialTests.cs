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

	/// <summary>Taps the first action tag on screen.</summary>
	private static void tapTag(GameSession p_session)
	{
		foreach (string tag in new string[] { "PASS", "SHOOT", "SHOOT THREE", "HOLD", "DEFEND", "STEAL", "BLOCK" })
		{
			if (p_session.shows(tag))
			{
				p_session.tap(tag);
				return;
			}
		}
		Assert.Fail("no action tag on screen:\n" + p_session.screen);
	}

	[Fact]
	public void ANewPlayersFirstStartGoesThroughTheStepsByTheirTapsAndARestartResumesAfterThem()
	{
		using (GameSession session = new GameSession())
		{
			string mark = "UIData/Tutorial/Mark_Glow";
			session.login();
			createTeam(session);
			// The first step points at the League button, and again at Play on the season screen.
			session.waitFor(Localization.getString("TXT_GUIDE_1"));
			session.waitFor(mark);
			session.tap("League");
			session.waitFor(Localization.getString("TXT_BUTTON_QUICKSTART"));
			session.tap(Localization.getString("TXT_BUTTON_QUICKSTART"));
			session.waitFor(mark);
			Assert.True(session.shows(Localization.getString("TXT_BUTTON_PLAY")));
			UnityEngine.Random.InitState(7);
			session.tap(Localization.getString("TXT_BUTTON_PLAY"));
			// In the match: the action tags (a tag ends it), waiting for the time bar and the team
			// on court (a tap anywhere ends them).
			session.waitFor(Localization.getString("TXT_GUIDE_23"));
			tapTag(session);
			session.waitFor(Localization.getString("TXT_GUIDE_13"), 1500);
			session.host.tap(100, 400);
			session.waitFor(Localization.getString("TXT_GUIDE_6"), 3000);
			session.host.tap(100, 400);
			session.host.wait(10);
			Assert.False(session.shows(Localization.getString("TXT_GUIDE_6")));
			Assert.Equal("2,3,4,5,6,7,8,9,10,14,15,16,19,20,21,22", pendingOnServer(session));

			// A later start on the same device (the account cache in the data dir) and server.
			string dataPath = Application.persistentDataPath;
			Engine.reset();
			session.host = new GameHost(dataPath);
			session.host.m_frameMilliseconds = 5;
			session.login();
			session.waitFor(Localization.getString("TXT_TIPS_WELCOME"));
			session.host.wait(30);
			Assert.Equal("2,3,4,5,6,7,8,9,10,14,15,16,19,20,21,22", session.game.user.fte);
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

	[Fact]
	public void TheTrainingAndGearScreensShowTheirStepsWhichEndByTheTapsTheyAskFor()
	{
		// the equipment screen keeps its player in statics, which outlive a session
		EquipmentScreenV2.setPlayerCardData(null, null);
		using (GameSession session = new GameSession())
		{
			session.login();
			createTeam(session);
			session.waitFor(Localization.getString("TXT_GUIDE_1"));
			session.tap("UIData/Common/Btn_Close");
			session.tap(Localization.getString("TXT_NAV_LINEUP"));
			// On the training screen a tap anywhere ends the step.
			session.waitFor(Localization.getString("TXT_BUTTON_TRAIN"));
			session.tap(Localization.getString("TXT_BUTTON_TRAIN"));
			session.waitFor(Localization.getString("TXT_GUIDE_4"));
			session.host.tap(480, 600);
			session.host.wait(10);
			Assert.False(session.shows(Localization.getString("TXT_GUIDE_4")));
			// On the gear (enhance) screen: a card, then Save.
			session.tap(Localization.getString("TXT_BUTTON_BACK"));
			session.waitFor(Localization.getString("TXT_BUTTON_EQUIP"));
			session.tap(Localization.getString("TXT_BUTTON_EQUIP"));
			session.waitFor(Localization.getString("TXT_BUTTON_CHOOSEPLAYER"));
			session.tap(Localization.getString("TXT_BUTTON_CHOOSEPLAYER"));
			session.waitFor("Marcus Hill");
			session.tap("Marcus Hill");
			session.waitFor("58");
			session.host.tap(285, 165);
			session.waitFor(Localization.getString("TXT_GUIDE_3"));
			session.waitFor("UIData/Tutorial/Card_Glow");
			session.tap("HEADBAND");
			session.waitFor("UIData/Tutorial/Mark_Glow");
			Assert.False(session.shows(Localization.getString("TXT_GUIDE_3")));
			session.tap(Localization.getString("TXT_BUTTON_SAVE"));
			session.waitFor(Localization.getString("TXT_EQUIP_SAVE_COMPLETED"));
			Assert.False(session.shows("UIData/Tutorial/Mark_Glow"));
			Assert.Equal("2,3,4,5,6,7,10,11,12,13,14,15,16,19,20,21,22", pendingOnServer(session));
		}
	}
}
