/*
 * Top match HUD showing team names, logos, scores, period, game clock and a shot-clock counter.
 * `init` parses the layout, adds the counter, then caches the labels in `_setup`. `update` then
 * refills them each frame from the current match. Subclasses override `_setup`, `getPhase` and
 * `getTimer` to change the layout.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Hash = Boo.Lang.Hash;

[Serializable]
public class MatchHeader : MatchHUD
{
    protected Game m_game;

    protected UILabel m_homeScore;

    protected UILabel m_awayScore;

    protected UILabel m_phase;


    protected UILabel m_timer;

    protected MatchCounter m_counter;

    public MatchHeader(Game p_game)
        : base(true)
    {
        m_game = p_game;
    }

    /// <summary>
    /// The counter is added inside the background before `base.init`, so it is part of the view
    /// tree from the start.
    /// </summary>
    public override void init(string p_file)
    {
        parseFile(p_file);

        m_counter = new MatchCounter();
        m_counter.x = 280;
        m_counter.y = 5;

        UIContainer bg = getView("background") as UIContainer;
        bg.addElement(m_counter);

        base.init();
        _setup();

        x = x + UIElement.s_fixedX / UIElement.s_screenXFactor;
    }

    public override void init()
    {
        // Default layout; subclasses can call `init(string)` with another file.
        init ("UIData/MatchHeader");
        name = "matchHead";
    }

    protected virtual void _setup()
    {
        // Home and away are read from the match teams, not from which side is human.
        BaseTeamVo tvo1 = m_game.getMatch().homeTeam.vo;
        BaseTeamVo tvo2 = m_game.getMatch().awayTeam.vo;

        (getView("homeName") as UILabel).text = tvo1.teamName.ToUpper();
        (getView("awayName") as UILabel).text = tvo2.teamName.ToUpper();

        string logo1 = "Logo/a" + tvo1.logoId;
        (getView("homeLogo") as UIImage).image = logo1;

        string logo2 = "Logo/a" + tvo2.logoId;
        (getView("awayLogo") as UIImage).image = logo2;

        // Cached here because `update` writes to these every frame; subclasses may bind them to
        // other views.
        m_homeScore = getView("homeScore") as UILabel;
        m_awayScore = getView("awayScore") as UILabel;
        m_phase = getView("phase") as UILabel;
        m_timer = getView("timer") as UILabel;
    }

    public override void update()
    {
        m_homeScore.text = (string.Empty + m_game.getMatch().homeTeam.score);
        m_awayScore.text = (string.Empty + m_game.getMatch().awayTeam.score);
        m_phase.text = getPhase();
        m_timer.text = getTimer();
        m_counter.gotoStop(getCountTime());

        base.update();
    }

    protected virtual string getPhase()
    {
        int cp = m_game.getMatch().period;
        // Period 1 shows "上半场" (first half), 2 shows "下半场" (second half), anything else "加时赛"
        // (overtime).
        return (1 == cp ? "上半场" : 2 == cp ? "下半场" : "加时赛");
    }

    public override void hide()
    {
        base.hide();
        // The negative height slides the header up off the top; `unhide` returns Y to 0.
        tweenTo(0.5f, 0, new Hash[]
        {
            new Hash { { "target", TargetVar.Y }, { "value", (s_simulatedScreenHeight * -1) } }
        }, null, 1);
    }

    public override void unhide()
    {
        base.unhide();
        tweenTo(0.5f, 0, new Hash[]
        {
            new Hash { { "target", TargetVar.Y }, { "value", 0 } }
        }, null, 2);
    }

    protected virtual string getTimer()
    {
        Clock cl = m_game.getMatch().gameClock;
        // Zero-pads minutes and seconds; example: 7 min 5 s gives "07:05", 12 min 30 s gives
        // "12:30".
        return ((cl.minutesSim < 10 ? "0" : string.Empty) + cl.minutesSim + ":" + (cl.secondsSim < 10 ? "0" : string.Empty) + cl.secondsSim);
    }

    protected virtual float getCountTime()
    {
        // Maps bar fill 0–1 onto 4–0; example: fill 0.25 gives 3.0, full gives 0, for
        // `MatchCounter.gotoStop`.
        return (float)(4 - m_game.getMatch().timeBar.fillPercent() * 4);
    }
}
