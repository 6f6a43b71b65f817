/*
 * Plays matches the way a player does, through GameSession's taps and frames, and checks the
 * models those matches rest on: the clock, shot statistics, boosts and success rolls. toSeason
 * brings a fresh session to the season screen, and playToEnd plays on to the results by tapping
 * the first tag that is up at each decision. shownTags and screenOf read the match and its 3D root
 * to find the tags that are up and where a player is drawn. Tests that seed UnityEngine.Random
 * just before Play make its draws repeat from run to run. Match.DRILL_BALLS is a static, so the
 * drill test changes it only around the drill's start and then restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>A new guest's team, then League, Quick Start: the season screen with its Play button.</summary>
	private static void toSeason(GameSession p_session)
	{
		// login stops on the create-team screen, which the next wait checks.
		p_session.login();
		p_session.waitFor(Localization.getString("TXT_TITLE_CREATETEAM"));
		// The tap at this fixed point comes before the typed name, and each wait gives the frames
		// time to take in the focus and the text.
		p_session.host.tap(230, 185);
		p_session.host.wait(5);
		p_session.host.text("Hoopers");
		p_session.host.wait(10);
		// Unlike LeagueTests.toStadium, this path saves and confirms through labelled buttons and
		// does not drop the tutorial, which is why playToEnd has to close the tutorial's tips.
		p_session.tap(Localization.getString("TXT_BUTTON_SAVE"));
		p_session.waitFor(Localization.getString("TXT_BUTTON_CONFIRM"));
		p_session.tap(Localization.getString("TXT_BUTTON_CONFIRM"));
		// "League" is matched as literal screen text, not as a localization key.
		p_session.waitFor("League");
		p_session.tap("League");
		p_session.waitFor(Localization.getString("TXT_BUTTON_QUICKSTART"));
		p_session.tap(Localization.getString("TXT_BUTTON_QUICKSTART"));
		p_session.waitFor(Localization.getString("TXT_BUTTON_PLAY"));
	}

	/// <summary>
	/// Plays until the results window: taps a tag at each decision, closes the tutorial's tips and
	/// the half-time window. Each half's clock is moved on to its last 10 real seconds, so a match
	/// plays in few frames. True when the half-time window was seen.
	/// </summary>
	private static bool playToEnd(GameSession p_session)
	{
		bool halftime = false;
		// The clock is read once, before the loop, and every pass then moves that same object on.
		Clock clock = p_session.game.getMatch().gameClock;
		// Each of the at most 200 passes takes at least 35 frames. The loop ends as soon as the
		// end-game label shows, and the caller then asserts on what was reached.
		for (int i = 0; i < 200 && !p_session.shows(Localization.getString("TXT_LABEL_ENDGAME")); i++)
		{
			// minutesSim counts the game minutes left in a half, and 50000 ms is 10 of its 12
			// minutes (see AHalfIsOneRealMinuteOfTwelveGameMinutes). With 12 left, the jump leaves
			// 2 game minutes, which is 10000 ms of real time. Once under 10 minutes the jump is
			// not made again, so each half gets at most one.
			if (p_session.game.getMatch().isInPlay() && clock.minutesSim >= 10)
			{
				clock.update(50000);
			}
			p_session.host.wait(30);
			// The tags are tried in the order SHOOT, PASS, DEFEND, and the break keeps it to one
			// tap per pass.
			foreach (string tag in new string[] { "SHOOT", "PASS", "DEFEND" })
			{
				if (p_session.shows(tag))
				{
					p_session.tap(tag);
					break;
				}
			}
			p_session.host.wait(5);
			// The tip background shows that a tutorial tip covers the screen, and it is closed by
			// tapping its close image by name.
			if (p_session.shows("UIData/Tutorial/Tip_Background"))
			{
				p_session.tap("UIData/Common/Btn_Close");
			}
			// CONTINUE alone does not prove half-time, so halftime is set only when the half-time
			// label shows with it, and |= keeps it true once it has been seen.
			if (p_session.shows(Localization.getString("TXT_BUTTON_CONTINUE")))
			{
				halftime |= p_session.shows(Localization.getString("TXT_LABEL_HALFTIME"));
				p_session.tap(Localization.getString("TXT_BUTTON_CONTINUE"));
			}
		}
		return halftime;
	}

	[Fact]
	public void ALeagueMatchRunsBothHalvesPaysItsRewardsAndLeadsBackToTheStadium()
	{
		using (GameSession s = new GameSession())
		{
			toSeason(s);
			// The seed is set after the screens before Play, so the draws the match makes from
			// Play onward start from the same state.
			UnityEngine.Random.InitState(7);
			int coins = s.game.user.wallet.igc;
			s.tap(Localization.getString("TXT_BUTTON_PLAY"));
			s.waitFor("Pause");
			// Play takes its energy at once: 30 − 5 = 25, the "25 / 30" the stadium shows at the
			// end.
			Assert.Equal(25, s.game.user.currEnergy);

			Assert.True(playToEnd(s));
			Match match = s.game.getMatch();
			// A period of 2 or more proves the second half was reached, and "00:00" proves the
			// clock ran out.
			Assert.True(match.period >= 2);
			Assert.True(s.shows("00:00"));
			// The scoreboard and the box score must agree: each team's score equals the points of
			// its court players added up, and also its own statistics' points.
			foreach (Team team in new Team[] { match.humanTeam, match.aiTeam })
			{
				int points = 0;
				foreach (Player player in team.courtPlayers)
				{
					points += player.statistics.points;
				}
				Assert.Equal(team.score, points);
				Assert.Equal(team.score, team.statistics.points);
			}

			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor(Localization.getString("TXT_LABEL_TAPTOCONTINUE"));
			// A league match keeps its reward under "matchReward", while the PvP test reads its
			// fields straight from endMatchVo.
			Hashtable reward = match.endMatchVo["matchReward"] as Hashtable;
			// coins was read before Play, so the wallet must have grown by exactly the reward's
			// coins.
			Assert.Equal(coins + int.Parse(reward["coins"].ToString()), s.game.user.wallet.igc);
			// A single match leaves exactly one win or one loss on the team.
			Assert.Equal(1, s.game.user.teamVo.win + s.game.user.teamVo.loss);
			s.tap(Localization.getString("TXT_LABEL_TAPTOCONTINUE"));
			s.waitFor(Localization.getString("TXT_BUTTON_QUICKSTART"));
			// BACK from the season screen leads to the stadium, whose energy label still shows
			// what Play spent.
			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor("25 / 30");
			Assert.True(s.shows("League"));
		}
	}

	[Fact]
	public void APvpMatchFromTheStartScreenIsRecordedByTheServerAndPaysItsRewards()
	{
		// PvP starts from toStadium's team, which has dropped the tutorial steps.
		using (GameSession s = LeagueTests.toStadium())
		{
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor(Localization.getString("TXT_BUTTON_PVP"));
			s.tap(Localization.getString("TXT_BUTTON_PVP"));
			s.waitFor(Localization.getString("TXT_BUTTON_SEARCH"));
			s.tap(Localization.getString("TXT_BUTTON_SEARCH"));
			s.waitFor(Localization.getString("TXT_KEEP_SEARCH"));
			// The seed is the same as in the league test, set after the search so the match's
			// draws start from the same state.
			UnityEngine.Random.InitState(7);
			// user is kept as a reference, and the asserts after the match read the amounts that
			// were added to it.
			UserV2 user = s.game.user;
			int coins = user.wallet.igc;
			int honor = user.honor;
			int fans = user.fans.currFans;
			s.tap(Localization.getString("TXT_BUTTON_PLAY"));
			s.waitFor("Pause");
			Assert.True(s.game.getMatch().isPvp);
			// A PvP Play spends 2 energy from the full 30, not the league's 5.
			Assert.Equal(28, s.game.user.currEnergy);

			Assert.True(playToEnd(s));
			Match match = s.game.getMatch();
			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor(Localization.getString("TXT_LABEL_TAPTOCONTINUE"));
			Hashtable reward = match.endMatchVo;
			// star is 1 only when the human team scored more; a tie gives 0.
			Assert.Equal(match.humanTeam.score > match.aiTeam.score ? 1 : 0, int.Parse(reward["star"].ToString()));
			// the screen shows the server's answer and adds it to the wallet, honor and fans
			Assert.True(s.shows(reward["coins"].ToString()));
			Assert.True(s.shows(reward["exp"].ToString()));
			// Coins and fans each add a bonus on top of their base amount, while honor grows by
			// the cups alone.
			Assert.Equal(coins + int.Parse(reward["coins"].ToString()) + int.Parse(reward["bonusCoins"].ToString()), user.wallet.igc);
			Assert.Equal(honor + int.Parse(reward["cups"].ToString()), user.honor);
			Assert.Equal(fans + int.Parse(reward["fans"].ToString()) + int.Parse(reward["bonusFans"].ToString()), user.fans.currFans);
			s.tap(Localization.getString("TXT_LABEL_TAPTOCONTINUE"));
			// After the results, a PvP match returns to the search screen, not to the stadium.
			s.waitFor(Localization.getString("TXT_BUTTON_SEARCH"));
		}
	}

	/// <summary>The tags of the human team that are up.</summary>
	private static List<Button> shownTags(Match p_match)
	{
		// Only the human team's court players are scanned, and their visible buttons are kept in
		// player order.
		List<Button> tags = new List<Button>();
		foreach (Player player in p_match.humanTeam.courtPlayers)
		{
			foreach (Button button in player.buttons)
			{
				if (button.visible)
				{
					tags.Add(button);
				}
			}
		}
		return tags;
	}

	[Fact]
	public void AtTeamLevelThreeTheBoostButtonSpendsABoostAndRaisesTheOpenTagsByTenPoints()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			// the level 300 exp of matches bring; the boost button unlocks at 3
			s.game.user.teamVo.level = 3;
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor(Localization.getString("TXT_BUTTON_QUICKSTART"));
			s.tap(Localization.getString("TXT_BUTTON_QUICKSTART"));
			s.waitFor(Localization.getString("TXT_BUTTON_PLAY"));
			s.tap(Localization.getString("TXT_BUTTON_PLAY"));
			s.waitFor("UIData/InGame/InGame_HUD_Btn_Boost");
			Match match = s.game.getMatch();
			// Waits at most 600 frames for an open decision whose time bar has fallen under 0.2
			// filled.
			for (int i = 0; i < 600 && !(match.decisionOpen && match.timeBar.fillPercent() < 0.2f); i++)
			{
				s.host.wait(1);
			}
			// With a base below 0.85, the +0.1 boost lands at 0.95 at most, under the 1.0 cap the
			// unit test shows, so the difference asserted below stays exactly 0.1.
			Button tag = shownTags(match).Find(b => b.baseRate < 0.85);
			// The screen shows the rate as a rounded percent; for example, 0.634 is drawn as
			// "63%".
			int shown = Mathf.RoundToInt((float)(tag.successRate * 100));
			Assert.True(s.shows(shown + "%"));
			Assert.Equal(3, s.game.user.boosts);

			s.tap("UIData/InGame/InGame_HUD_Btn_Boost");
			s.host.wait(1);
			// The comparison is to 3 decimals, which absorbs any floating-point error in the
			// boosted rate.
			Assert.Equal(0.1, tag.successRate - tag.baseRate, 3);
			Assert.True(s.shows(Mathf.RoundToInt((float)(tag.successRate * 100)) + "%"));
			// The count drops at once in the client, before the server has answered.
			Assert.Equal(2, s.game.user.boosts);
			// the server's count comes back with its answer
			s.game.user.boosts = 0;
			for (int i = 0; i < 200 && s.game.user.boosts == 0; i++)
			{
				s.host.wait(1);
			}
			Assert.Equal(2, s.game.user.boosts);
		}
	}

	[Fact]
	public void ClockResetOpensTheBoostScreenSellingAClockResetWhoseBuyEndsUnpaidAndWhichClosesOnTheBackground()
	{
		using (GameSession s = new GameSession())
		{
			toSeason(s);
			// CLOCKRESET opens the store's item TXT_STORE_NAME_8 over the season screen, with no
			// match running, so nothing shows as paused.
			s.tap(Localization.getString("TXT_BUTTON_CLOCKRESET"));
			s.waitFor(Localization.getString("TXT_STORE_NAME_8"));
			Assert.True(s.shows(Localization.getString("TXT_BUTTON_BUY")));
			Assert.False(s.shows(Localization.getString("TXT_LABEL_PAUSED")));
			int clockResets = s.game.user.clockResets;
			s.tap(Localization.getString("TXT_BUTTON_BUY"));
			// The 60 frames give the purchase time to run and to end.
			s.host.wait(60);
			// the store's purchase ends unpaid and its spinner closes
			Assert.False(s.shows(Localization.getString("TXT_LABEL_LOADING")));
			Assert.Equal(clockResets, s.game.user.clockResets);
			// The tap at (20, 20) hits the background outside the window, and that closes it back
			// to the season screen.
			s.host.tap(20, 20);
			s.host.wait(5);
			Assert.False(s.shows(Localization.getString("TXT_STORE_NAME_8")));
			Assert.True(s.shows(Localization.getString("TXT_BUTTON_PLAY")));
		}
	}

	/// <summary>Where the game draws the player on the screen.</summary>
	private static Vector2D screenOf(Game p_game, Player p_player)
	{
		// Only the first playerCount entries of player3Ds are searched. The result is a new
		// Vector2D built from the returned location, and null when no entry draws the player.
		Root3D root = p_game.getRoot3D();
		for (int i = 0; i < root.playerCount; i++)
		{
			if (root.player3Ds[i].getPlayer() == p_player)
			{
				Vector2D at = root.player3Ds[i].getScreenLocation();
				return new Vector2D(at.x, at.y);
			}
		}
		return null;
	}

	[Fact]
	public void ASwipeFromTheBallHandlerToATeammatePassesHimTheBall()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			// give and go, the swipe pass to a teammate, unlocks at team level 4
			s.game.user.teamVo.level = 4;
			s.tap(Localization.getString("TXT_NAV_LEAGUE"));
			s.waitFor(Localization.getString("TXT_BUTTON_QUICKSTART"));
			s.tap(Localization.getString("TXT_BUTTON_QUICKSTART"));
			s.waitFor(Localization.getString("TXT_BUTTON_PLAY"));
			UnityEngine.Random.InitState(7);
			s.tap(Localization.getString("TXT_BUTTON_PLAY"));
			s.waitFor("Pause");
			Match match = s.game.getMatch();
			Player receiver = null;
			// Waits at most 3000 frames for a human-offense decision in which some court player
			// shows a visible GIVE_AND_GO gesture, and that player becomes the receiver.
			for (int i = 0; i < 3000 && null == receiver; i++)
			{
				s.host.wait(1);
				if (match.decisionOpen && match.decisionOffense == match.humanTeam)
				{
					receiver = match.humanTeam.courtPlayers.Find(p => System.Array.Exists(p.getGestures(), g => g.visible && g.getButton().text == Button.GIVE_AND_GO));
				}
			}
			Player handler = match.ball.owner;
			Vector2D from = screenOf(s.game, handler);
			// A drag of only 10 pixels to the right must not start a pass, so the decision stays
			// open.
			s.host.drag(from.x, from.y, from.x + 10, from.y);
			Assert.True(match.decisionOpen);
			Assert.False(handler.isPassing());

			// The handler's location is read again after the first drag rather than reused.
			from = screenOf(s.game, handler);
			Vector2D to = screenOf(s.game, receiver);
			s.host.drag(from.x, from.y, to.x, to.y);

			// A pass along the drag records GIVE_AND_GO with the receiver as its player, starts
			// the handler's pass, and stops the skill from being used again.
			Assert.Equal(Button.GIVE_AND_GO, match.humanTeam.activeChoice.name);
			Assert.Same(receiver, match.humanTeam.activeChoice.player);
			Assert.True(handler.isPassing());
			Assert.False(match.canUseSkill(Button.GIVE_AND_GO));
		}
	}

	[Fact]
	public void PlayWithoutEnoughEnergyShowsTheOutOfEnergyPopup()
	{
		using (GameSession s = new GameSession())
		{
			toSeason(s);
			// energySpend − 1 leaves the player one point short of what Play takes.
			s.game.user.currEnergy = s.game.user.energySpend - 1;
			s.tap(Localization.getString("TXT_BUTTON_PLAY"));
			s.waitFor(Localization.getString("TXT_LABEL_NOMOREENERGY"));
			// The 30 extra frames check that no match started behind the popup.
			s.host.wait(30);
			Assert.False(s.shows("Pause"));
		}
	}

	[Fact]
	public void AHalfIsOneRealMinuteOfTwelveGameMinutes()
	{
		Clock clock = new Clock();
		// setTime gives a half of 12 game minutes, which lasts 60000 ms of real time.
		clock.setTime(1, 0, 12, 0);
		clock.start();
		// 30000 ms is half of the half, so 6 of the 12 minutes are left.
		clock.update(30000);
		Assert.Equal(6, clock.minutesSim);
		Assert.False(clock.isExpired());
		// 30500 ms goes 500 ms past the half's end; update returns those 500 ms, and the minutes
		// left fall to 0.
		Assert.Equal(500, clock.update(30500));
		Assert.True(clock.isExpired());
		Assert.Equal(0, clock.minutesSim);
	}

	[Fact]
	public void AShotCountsItsTryAndOnlyAMadeOneScores()
	{
		PlayerStatistics stats = new PlayerStatistics();
		// A made three plus a missed dunk: only the made shot's 3 points count, but both count as
		// field-goal tries.
		stats.recordShot(3, true, false);
		stats.recordShot(2, false, true);
		Assert.Equal(3, stats.points);
		Assert.Equal(2, stats.attemptedFieldGoals);
		Assert.Equal(1, stats.successfulFieldGoals);
		Assert.Equal(1, stats.attemptedThreePointers);
		Assert.Equal(1, stats.successfulThreePointers);
		Assert.Equal(1, stats.attemptedDunks);
		Assert.Equal(0, stats.successfulDunks);
	}

	[Fact]
	public void ABoostAddsTenPointsToTheTagsUpToThreeADecisionUpToACertaintyAndCanTurnAMissIntoAMake()
	{
		Match match = new Match();
		match.construct(null);
		// Three boosts reach the maximum for one decision.
		for (int i = 0; i < 3; i++)
		{
			Assert.False(match.isBoostMaxed());
			match.useBoost();
		}
		Assert.True(match.isBoostMaxed());
		Button tag = new Button();
		tag.show(Button.SHOOT, 0.45, 0);
		// 0.45 + 3 × 10 points = 0.75.
		tag.boostPercent += match.boostNum * 10;
		Assert.Equal(0.75, tag.successRate, 3);
		// Another 40 points would give 1.15, so the rate is capped at 1.0, and a roll at that rate
		// passes every time.
		tag.boostPercent += 40;
		Assert.Equal(1.0, tag.successRate);
		for (int i = 0; i < 20; i++)
		{
			Assert.True(ProbabilityCalculator.instance().successRoll("certain", tag.successRate, 9));
		}

		// roll is the first draw after seed 5. Reseeding before each successRoll, the plain rate
		// of roll − 0.05 is expected to fail, and the rate 10 points higher, roll + 0.05, to pass.
		// That the plain roll fails also shows the test expects show to drop the earlier boost
		// points.
		UnityEngine.Random.InitState(5);
		float roll = UnityEngine.Random.value;
		tag.show(Button.SHOOT, roll - 0.05, 0);
		UnityEngine.Random.InitState(5);
		Assert.False(ProbabilityCalculator.instance().successRoll("plain", tag.successRate, 9));
		tag.boostPercent += 10;
		UnityEngine.Random.InitState(5);
		Assert.True(ProbabilityCalculator.instance().successRoll("boosted", tag.successRate, 9));
	}

	[Fact]
	public void TheShootingDrillShootsFromEachTappedCircleUntilTheBallsAreGoneAndItsBackButtonLeadsToTheStadium()
	{
		using (GameSession s = LeagueTests.toStadium())
		{
			Game game = s.game;
			Match match = game.getMatch();
			int balls = Match.DRILL_BALLS;
			// DRILL_BALLS is read by init and beginTraining, and finally restores it even if they
			// throw, so other tests see the default.
			Match.DRILL_BALLS = 3;
			UnityEngine.Random.InitState(7);
			try
			{
				match.init();
				match.beginTraining(Match.TRAINING_2PSHOOT);
			}
			finally
			{
				Match.DRILL_BALLS = balls;
			}
			game.gameController.connectState(GameState.ENTER_DRILL_STATE, GameState.IN_MATCH_STATE);
			game.gameController.changeState(GameState.ENTER_DRILL_STATE);
			// The HUD shows the balls left and the circles made out of 5.
			s.waitFor("BALLS 3");
			Assert.True(s.shows("0/5"));

			// a circle's tag is up only while the shooter stands ready with the ball
			Root3D root = game.getRoot3D();
			for (int i = 0; i < 300 && !s.shows(Localization.getString("TXT_BUTTON_BACK")); i++)
			{
				s.host.wait(5);
				// The dummy image is the tag drawn while the shooter stands ready with the ball.
				if (s.shows("UIData/dummy"))
				{
					int left = match.drillBalls;
					// An idle circle is tapped at the place where its 3D object is drawn.
					Circle3D circle = System.Array.Find(root.circle3Ds, c => DrillCircle.CIRCLE_IDLE == c.model.state);
					Vector2D at = circle.getScreenLocation();
					s.host.tap(at.x, at.y);
					Assert.Equal(DrillCircle.CIRCLE_ACTIVE, circle.model.state);
					// The tap makes that circle active, sets the drill's target on it (within 3
					// decimals) and takes the tag down.
					Assert.Equal(0, match.drillTarget.distanceTo(circle.model.position), 3);
					Assert.False(s.shows("UIData/dummy"));
					// Waits at most 100 frames for the shot to use up one ball.
					for (int j = 0; j < 100 && left == match.drillBalls; j++)
					{
						s.host.wait(1);
					}
					Assert.Equal(left - 1, match.drillBalls);
				}
			}
			// Each completed circle is worth 2 points in this two-point drill; for example, 2 made
			// gives a score of 4 and "2/5".
			int made = match.circles.FindAll(c => DrillCircle.CIRCLE_COMPLETE == c.state).Count;
			Assert.True(s.shows("BALLS 0"));
			Assert.True(s.shows(made + "/5"));
			Assert.Equal(3, match.humanTeam.statistics.attemptedFieldGoals);
			Assert.Equal(2 * made, match.humanTeam.score);

			s.tap(Localization.getString("TXT_BUTTON_BACK"));
			s.waitFor(Localization.getString("TXT_NAV_LEAGUE"));
			// The drill spends no energy, and leaving it removes every circle from the 3D root.
			Assert.True(s.shows("30 / 30"));
			Assert.Equal(0, root.circleCount);
		}
	}
}
