/*
 * Checks how the game meets the platform: the back key's quit popup, resuming from the background,
 * sharing, push registration and analytics. Calls are made on Game as Unity would make them, and
 * the recorded calls of SeAgent and AeAgent are read back. Static state that lives across tests,
 * such as pushYun, is cleared by reflection before the session starts.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	[Fact]
	public void TheQuitPopupClosesItselfAfterFiveSecondsAndTheNextEscapeShowsItAgain()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			string quit = Localization.getString("TXT_LABEL_QUITSURE");
			// After 140 frames the popup is still up; by 155 it has closed itself.
			session.host.key(KeyCode.Escape);
			session.host.wait(140);
			Assert.True(session.shows(quit));
			session.host.wait(15);
			Assert.False(session.shows(quit));

			session.host.key(KeyCode.Escape);
			// The second Escape shows the popup again at once, and the game does not quit.
			Assert.True(session.shows(quit));
			Assert.False(session.host.quit);
		}
	}

	[Fact]
	public void OnResumeTheEnergyIsRefreshedAndThe3DProfileReloaded()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			TutorialTests.createTeam(session);
			// Energy is set to 0 only locally, so the refresh on resume is what brings it back.
			session.game.user.setCurrEnergy(0);
			// The scene a match builds, with the team's 3D profile.
			session.game.getRoot3D().load3D(session.game.getMatch().humanTeam);
			// Chunks are loaded until done, so the reload on resume starts from a loaded scene.
			while (!Chunk3D.completed())
			{
				Chunk3D.loading();
			}
			// As Unity sends them when the app goes to the background and comes back.
			session.game.OnApplicationFocus(false);
			session.game.OnApplicationPause(true);
			session.game.OnApplicationPause(false);
			session.game.OnApplicationFocus(true);
			// Waits at most 300 frames for energy to come back, then 10 more frames before
			// checking the full 30.
			for (int i = 0; i < 300 && 0 == session.game.user.currEnergy; i++)
			{
				session.host.wait(1);
			}
			session.host.wait(10);
			Assert.Equal(30, session.game.user.currEnergy);
			Assert.True(session.game.getRoot3D().isReloaded);
		}
	}

	[Fact]
	public void AShareReportsSuccessAndSendsTheShareTask()
	{
		using (GameSession session = new GameSession())
		{
			session.login();
			TutorialTests.createTeam(session);
			session.tap(Localization.getString("TXT_NAV_ASSISTANT"));
			session.waitFor(Localization.getString("TXT_TAB_ACHIEVEMENTS"));
			session.host.wait(30);
			session.tap(Localization.getString("TXT_TAB_ACHIEVEMENTS"));
			session.waitFor(Localization.getString("TXT_BUTTON_SHARE"));
			session.tap(Localization.getString("TXT_BUTTON_SHARE"));
			session.waitFor(Localization.getString("TXT_SHARE_SUCCESS"));
			// The last row's button shares that row's achievement.
			Assert.Equal("Coach of Hoopers just earned the achievement \"Collector\". Come and play!", SeAgent.s_calls[SeAgent.s_calls.Count - 1][0]);

			// The share task goes out beside the popup: asked again until its answer is in.
			int times = 0;
			// Each try asks the server for the activities and waits at most 300 frames for the
			// answer. It then reads jsonResponse.response.activityVos, picks the task with id 12,
			// and stops once that task's times is non-zero.
			for (int tries = 0; tries < 10 && 0 == times; tries++)
			{
				string answer = null;
				ServiceLayer.getService().getActivitys(new Hashtable(), new ServiceCallback((string p_answer) => { answer = p_answer; }));
				for (int i = 0; i < 300 && null == answer; i++)
				{
					session.host.wait(1);
				}
				ArrayList activities = (((MiniJSON.MiniJSON.jsonDecode(answer) as Hashtable)["jsonResponse"] as Hashtable)["response"] as Hashtable)["activityVos"] as ArrayList;
				Hashtable share = activities.ToArray().First(a => 12 == System.Convert.ToInt32((a as Hashtable)["taskId"])) as Hashtable;
				times = System.Convert.ToInt32(share["times"]);
			}
			Assert.Equal(1, times);
		}
	}

	[Fact]
	public void TheDeviceRegistersForPushAtStart()
	{
		// The push proxy is set up once a process, as in Unity: this test is the process's first game.
		typeof(Game).GetField("pushYun", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		using (GameSession session = new GameSession())
		{
			session.host.wait(30);
			// The token is "push-" followed by the device's identifier.
			Assert.Equal("push-" + SystemInfo.deviceUniqueIdentifier, session.game.deviceToken);
		}
	}

	[Fact]
	public void TheAnalyticsSessionStartsWithTheUserAtLogin()
	{
		using (GameSession session = new GameSession())
		{
			// The log is cleared after the session starts but before login, so index 0 and index 1
			// are login's first two calls.
			AeAgent.s_calls.Clear();
			session.login();
			Assert.Equal("_setUserId", AeAgent.s_calls[0][0]);
			Assert.Equal("_startSession", AeAgent.s_calls[1][0]);
		}
	}
}
