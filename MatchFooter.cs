/*
 * Bottom match HUD panel. It shows an aggression slider from level 10 and, below that, a smaller
 * boost-only background. It maps slider snaps to the human team's aggressiveness and slides off
 * the bottom when hidden.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Hash = Boo.Lang.Hash;

[Serializable]
public class MatchFooter : MatchHUD
{
    private Game m_game;
    private UILabel m_playCaption;
    private UILabel m_playInfo;
    private bool m_isOffense;

    public MatchFooter(Game p_game)
        : base(true)
    {
        m_game = p_game;
    }

    /// <summary>
    /// The layout must be parsed before `base.init` and `_setup` look up its views; the X shift
    /// follows, then `refreshPosition`.
    /// </summary>
    public override void init()
    {
        parseFile("UIData/MatchFooter");
        base.init();
        _setup();

        x = x + UIElement.s_fixedX / UIElement.s_screenXFactor;
        refreshPosition();

        name = "matchFoot";
    }

    private void _setup()
    {
        UIImage bg = getView("background") as UIImage;
        UISliderBar bar = getView("metterBackground") as UISliderBar;
        UILabel caption = getView("aggression") as UILabel;

        if (m_game.user.level >= 10)
        {
            bar.addSnapCallback(changeAggression);
            // Starts the slider on index 1, the middle entry in `changeAggression`'s mapping.
            bar.snapToDrawPoint(1);
        }
        else
        {
            bar.visible = false;
            caption.visible = false;

            // The smaller background is docked "BR"; `resetDock` below applies whichever dock is
            // set.
            bg.image = "InGame/InGame_HUD_Bottom_BoostOnly";
            bg.width = 190;
            bg.height = 68;
            bg.dock = "BR";
        }

        bg.resetDock();
    }

    public override void update()
    {
        base.update();
        // Only refreshed when `m_playCaption` is set; it then shows the current play each frame.
        if (null != m_playCaption)
            m_playCaption.text = getPlayInfo();
    }

    public override void dispose()
    {
        base.dispose();
        m_game = null;
        m_playCaption = null;
        m_playInfo = null;
    }

    private string getPlayInfo()
    {
        string teamName = m_game.getMatch().homeTeam.currentPlay();
        // The current play returned as the text "null" is shown as empty; anything else is
        // lower-cased.
        return ("null" != teamName) ? teamName.ToLower() : string.Empty;
    }

    private void changeAggression(UISliderBar p_slider)
    {
        Team team = m_game.getMatch().humanTeam;
        int agg;
        // Snap index to aggressiveness: 0→1, 1→3, 2→5; any other index gives 0.
        switch (p_slider.currIndex)
        {
            case 0: agg = 1; break;
            case 1: agg = 3; break;
            case 2: agg = 5; break;
            default: agg = 0; break;
        }

        team.aggressiveness = agg;
    }

    public override void hide()
    {
        base.hide();
        // Slides down by `s_simulatedScreenHeight`; `unhide` returns Y to 0.
        tweenTo(0.5f, 0, new Hash[]
		{
			new Hash { { "target", TargetVar.Y }, { "value", s_simulatedScreenHeight } }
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
}
