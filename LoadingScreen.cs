/*
 * Loading window built from its layout file and shifted right by the fixed screen offset; it can
 * give its background a silent do-nothing click handler.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class LoadingScreen : UIWindow
{
    private float m_time;

    public LoadingScreen()
    {
        parseFile("UIData/LoadingScreen");
        x = x + UIElement.s_fixedX / UIElement.s_screenXFactor;
    }

    /// <summary>
    /// The game argument is ignored; it only delegates to the default constructor.
    /// </summary>
    public LoadingScreen(Game p_game)
        : this()
    {
    }

    public override void update()
    {
        base.update();
    }

    public override void dispose()
    {
        base.dispose(false);
    }

    /// <summary>
    /// `p_bool` is not read; each call adds another no-op handler with the click sound removed.
    /// </summary>
    public virtual void preventClick(bool p_bool)
    {
        UIButton bg = getView("background") as UIButton;
        bg.sound = null;
        bg.addClickCallback(doNothing);
    }

    private void doNothing(UIButton p_button)
    {
    }
}
