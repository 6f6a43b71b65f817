/*
 * In-match options button that sends the options-screen message on click. It starts disabled and
 * is enabled by a tween callback, is disabled while the panel slides off the top, and is
 * re-enabled when the slide back finishes.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Hash = Boo.Lang.Hash;

[Serializable]
public class MatchOption : MatchHUD
{
    private UIButton m_optionButton;
    private Game m_game;

    public MatchOption(Game p_game)
        : base(true)
    {
        m_game = p_game;
    }

    public override void init()
    {
        parseFile("UIData/MatchOption");
        base.init();
        name = "matchOption";
        _setup();

        x = x + UIElement.s_fixedX / UIElement.s_screenXFactor;
    }

    private void _setup()
    {
        UIButton optButton = getView("optionButton") as UIButton;
        optButton.addClickCallback(_optionButtonClick);
        m_optionButton = optButton;
        m_optionButton.enabled = false;
        // Tween with no targets and 0.75 as its first argument; `enableButton` runs as its
        // callback.
        tweenTo(0.75f, 0, new object[] { }, enableButton, 2);
    }

    private void _optionButtonClick(UIButton p_button)
    {
        m_game.handleMessage(0, GameState.SCREEN_MATCHOPTION);
    }

    private void enableButton()
    {
        // The null check covers callbacks that run before `_setup` stores the button.
        if (null != m_optionButton)
            m_optionButton.enabled = true;
    }

    private void disableButton()
    {
        if (null != m_optionButton)
            m_optionButton.enabled = false;
    }

    public override void hide()
    {
        base.hide();

        // Disabled before sliding away so it cannot be clicked mid-tween.
        disableButton();
        tweenTo(0.5f, 0, new Hash[]
        {
            new Hash { { "target", TargetVar.Y }, { "value", s_simulatedScreenHeight * -1 } }
        }, null, 1);
    }

    public override void unhide()
    {
        base.unhide();
        // Re-enables only in the completion callback, once the panel is back at Y 0.
        tweenTo(0.5f, 0, new Hash[]
        {
            new Hash { { "target", TargetVar.Y }, { "value", 0 } }
        }, enableButton, 2);
    }
}
