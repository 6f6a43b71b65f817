/*
 * Shows a message popup that disposes itself when its full-screen background is clicked.
 * addCloseFunction replaces that handler with the caller's own.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class YesNoPopup : UIWindow
{
    private Game m_game;
    private string m_errorMessage;

    public YesNoPopup(Game p_game, string p_errorMessage)
    {
        this.parseFile("UIData/YesNoPopup");
        this.m_game = p_game;
        this.m_errorMessage = p_errorMessage;
        this._setupLocal();
        this.fadeIn();
    }

    public override void update()
    {
        base.update();
    }

    private void _setupLocal()
    {
        // Moves the window by s_fixedX divided by s_screenXFactor. For example, 40 and 2 add 20 to
        // x.
        this.x = this.x + (UIElement.s_fixedX / UIElement.s_screenXFactor);
        ((UILabel) this.getView("ErrorMessage")).text = this.m_errorMessage;
        ((UIButton) this.getView("screenBackground")).addClickCallback(Callables.From(this.dispose));
    }

    public virtual void addCloseFunction(ICallable p_function)
    {
        UIButton button = (UIButton) this.getView("screenBackground");
        // Old callbacks are cleared first, so p_function replaces the default dispose rather than
        // adding to it. The popup then stays open unless p_function closes it.
        button.wipeCallbacks();
        button.addClickCallback(p_function);
    }

    public override void dispose()
    {
        base.dispose(true, true);
        this.m_game = null;
        this.m_errorMessage = null;
    }
}
