/*
 * Drives the in-match boost button. It shows the player's boost count, spends a boost on click and
 * sends the server request. It also animates a normal or urgent state and flashes stars while
 * urgent. `update` runs every frame. It enables the button only while `fillPercent()` is below 1,
 * or always in single training. It also watches the queued requests through `handleErrors`,
 * pausing and resuming the match from their status. Below level 3 the button is locked: `update`
 * returns early and no click handler is attached.
 */
using Boo.Lang.Runtime;
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Hash = Boo.Lang.Hash;

[System.Serializable]
public class BoostButton : MatchHUD
{
    /// <summary>
    /// Kept separate from `m_match` because several methods call `getMatch()` again on each use.
    /// </summary>
    private Game m_game;
    private UIButton m_boostButton;
    private Match m_match;
    /// <summary>
    /// True while the time bar is not full or the match is single training; the button can only
    /// activate in that window.
    /// </summary>
    private bool m_bulletTime;
    /// <summary>
    /// Requests returned by `useBoost`; polled in `handleErrors` until their status becomes 1.
    /// </summary>
    private List<HttpRequest> m_calls;
    /// <summary>
    /// Remembers that this button sent the pause message, so resume is sent only once.
    /// </summary>
    private bool m_pausedMatch;
    private UIPageTable m_stars;
    /// <summary>
    /// Stars that are mid-flight; when it empties during urgent mode, the stars are redrawn.
    /// </summary>
    private Array m_visibleStars;
    private UISprite m_sprite;
    /// <summary>
    /// Urgent mode is what lets `flashStars` animate; otherwise stars are just hidden.
    /// </summary>
    private bool m_urgent;
    private bool m_active;
    /// <summary>
    /// Cached boost count so the caption is only rewritten when `user.boosts` changes.
    /// </summary>
    private int m_lastBoosts;

    public BoostButton(Game p_game) : base(true)
    {
        m_game = p_game;
        m_match = m_game.getMatch();
        m_pausedMatch = false;
        parseFile("UIData/BoostButton");
        m_visibleStars = new Array();
        name = "boostButtonRoot";
        m_calls = new List<HttpRequest>();
        _init();
    }

    private void _init()
    {
        m_boostButton = getView("boostButton") as UIButton;
        m_sprite = getView("sprite") as UISprite;
        m_sprite.stop();
        m_stars = getView("pageStars") as UIPageTable;
        // Eighteen placeholder entries; `flashStars` ignores the data value and only uses the
        // index.
        m_stars.data = new Array(1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        m_stars.callback = flashStars;
        m_lastBoosts = m_game.user.boosts;

        // Locked branch: all three states show the locked image and the return skips
        // `addClickCallback`, so clicks do nothing.
        if (m_game.user.level < 3)
        {
            m_boostButton.normalState = "InGame/InGame_HUD_Btn_Boost_Locked";
            m_boostButton.overState = "InGame/InGame_HUD_Btn_Boost_Locked";
            m_boostButton.downState = "InGame/InGame_HUD_Btn_Boost_Locked";
            (getView("captionBoost") as UILabel).text = string.Empty;
            m_sprite.visible = false;
            m_stars.visible = false;
            (getView("boostsLabel") as UIContainer).visible = false;
            return;
        }

        m_boostButton.addClickCallback(boostAll);
        (getView("captionBoost") as UILabel).text = (string.Empty + m_game.user.boosts);
    }

    public override void update()
    {
        base.update();
        if (m_game.user.level < 3)
            return;

        // Example: `fillPercent()` 0.6 gives true; 1.0 gives false unless the match is single
        // training.
        m_bulletTime = m_match.timeBar.fillPercent() < 1f || m_game.getMatch().isSingleTraining();

        if (m_lastBoosts != m_game.user.boosts)
        {
            (getView("captionBoost") as UILabel).text = (string.Empty + m_game.user.boosts);
            m_lastBoosts = m_game.user.boosts;
        }

        if (!m_match.isSingleTraining())
        {
            // Outside the window, everything resets to false, so the next window re-evaluates
            // normal versus urgent.
            if (!m_bulletTime)
            {
                m_active = m_bulletTime;
                m_boostButton.enabled = m_bulletTime;
                m_urgent = m_bulletTime;
                m_sprite.stop();
            }
            else if (!m_active && m_game.user.level >= 3)
            {
                Clock clock = m_game.getMatch().gameClock;
                int minsSim = clock.minutesSim;
                // Home minus away points; a trailing home team gives a negative diff, which also
                // counts as close.
                int diff = m_match.homeTeam.statistics.points - m_match.awayTeam.statistics.points;

                // Example: score 48–47 with `minutesSim` 3 gives diff 1, so urgent; 60–50 gives
                // diff 10, so normal.
                if (diff <= 2 && minsSim <= 5)
                    activateUrgent();
                else
                    activate();
            }
        }
        else
            m_boostButton.enabled = true;

        handleErrors();
    }

    /// <summary>
    /// Page-table callback for star `p_index`. It first hides the star, and only while urgent
    /// re-places it at its draw point and schedules `tweenStar`.
    /// </summary>
    private void flashStars(object p_data, int p_index)
    {
        UIImage star = m_stars.getView("star." + p_index) as UIImage;
        star.alpha = 0;

        if (!m_urgent)
            return;

        Vector2 dp = (Vector2)m_stars.drawPoints[p_index];
        star.x = dp.x;
        star.y = dp.y;
        // Clears earlier tweens so a redraw does not stack animations on the same star.
        star.wipeTweens();

        // A random value from 0 to 1.5, passed as the second `tweenTo` argument with no targets
        // and `tweenStar` as the callback, staggers the stars.
        float delay = Random.value * 1.5f;
        star.tweenTo(0, delay, new object[] { }, tweenStar, 2);
    }

    private void tweenStar(UIContainer p_container)
    {
        p_container.alpha = 1;
        // Fades to 0 over 0.65 while rising 2.5 heights; example: y 100 and height 10 end at y 75.
        p_container.tweenTo(0.65f, 0, new Hash[]
        {
            new Hash { { "target", TargetVar.alpha }, { "value", 0f } },
            new Hash { { "target", TargetVar.Y }, { "value", p_container.y - p_container.height * 2.5f } }
        }, removeFromVisible, 2);

        m_visibleStars.push(p_container);
    }

    /// <summary>
    /// Runs when a star's rise ends; the last one to finish triggers a fresh draw if still urgent.
    /// </summary>
    private void removeFromVisible(UIContainer p_container)
    {
        m_visibleStars.Remove(p_container);
        if (m_visibleStars.length == 0 && m_urgent)
            m_stars.draw();
    }

    private void handleErrors()
    {
        HttpRequest request = null;
        bool pausedMatch = false;

        // The first request with status 2 sends the pause message, and the loop stops there.
        for (int i = 0; i < m_calls.Count; i++)
        {
            request = m_calls[i];

            if (request.status == 2)
            {
                m_game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
                m_pausedMatch = true;
                pausedMatch = true;
                break;
            }
        }

        // Resume is sent once, on the first update after a pause with no status 2 call.
        if (m_pausedMatch && !pausedMatch)
        {
            m_game.handleMessage(0, GameState.IN_MATCH_STATE);
            m_pausedMatch = false;
        }

        // Drops requests with status 1; `i--` keeps the index on the element that shifted into
        // slot `i`.
        for (int i = 0; i < m_calls.Count; i++)
        {
            request = m_calls[i];

            if (request.status == 1)
            {
                m_calls.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Click handler. At the maximum it disables the button and stops. Otherwise, with at least one
    /// boost, it spends one locally at once and sends the request.
    /// </summary>
    public virtual void boostAll(UIButton p_button)
    {
        Match match = m_game.getMatch();
        bool isBoostMaxed = match.isBoostMaxed();


        if (isBoostMaxed)
        {
            p_button.enabled = false;
            return;
        }

        if (m_game.user.boosts > 0 && !isBoostMaxed)
        {
            // The time bar is only reset in a normal match; training leaves it alone.
            if (!match.isSingleTraining())
                match.timeBar.reset(true);

            match.useBoost();
            // The count drops before the server answers; `confirmUseBoost` later replaces it from
            // the response.
            m_game.user.boosts -= 1;

            (getView("captionBoost") as UILabel).text = (string.Empty + m_game.user.boosts);

            System.Collections.Hashtable vars = new System.Collections.Hashtable();
            vars["userId"] = m_game.user.userId;
            vars["boosts"] = 1;

            // The request is queued so `handleErrors` can pause on status 2 and drop it at status
            // 1.
            m_calls.Add(ServiceLayer.getService().useBoost(vars, confirmUseBoost));
        }
    }

    /// <summary>
    /// Reads `jsonResponse.statusCode`; only `SERVER_SUCCESS` passes `jsonResponse.response` to
    /// `parseBoosts`, and any other status leaves the user untouched.
    /// </summary>
    private void confirmUseBoost(string jsonCode)
    {
        Hashtable jsonObj = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
        Hashtable jsonResponse = jsonObj["jsonResponse"] as Hashtable;
        Hashtable response = jsonResponse["response"] as Hashtable;
        int state = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());

        if (state == ServiceLayer.SERVER_SUCCESS)
        {
            User m_user = m_game.user;
            m_user.parseBoosts(response);
        }
    }

    public virtual void activate()
    {
        m_boostButton.enabled = true;
        m_sprite.animation = "BoostAnimation_Normal";
        m_sprite.visible = true;
        m_sprite.play();
        // Normal mode plays the animation once; urgent mode leaves `loop` as set and starts the
        // star cycle.
        m_sprite.loop = false;
        m_active = true;
        m_urgent = false;
    }

    public virtual void activateUrgent()
    {
        m_boostButton.enabled = true;
        m_sprite.animation = "BoostAnimation_Urgent";
        m_sprite.visible = true;
        m_sprite.play();
        m_active = true;
        m_urgent = true;
        m_stars.draw();
    }

    public override void hide()
    {
        base.hide();
        // Slides the panel down to `s_simulatedScreenHeight`, off the bottom; `unhide` tweens Y
        // back to 0.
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

    public override void dispose()
    {
        base.dispose(true, true);
    }

    public virtual UIButton button
    {
        get
        {
            return m_boostButton;
        }
    }
}
