/*
 * Plays a one-shot circle animation and, when it finishes, hides it and starts the glow animation
 * in its place. The constructor loads the layout and starts the sequence, so the glow stays hidden
 * until the circle's onFinish fires.
 */
using System;
using Boo.Lang;

[Serializable]
public class CardIndicator : UIContainer
{
    public CardIndicator(bool p_init) : base(p_init)
    {
        parseFile("UIData/CardIndicator");
        _init();
    }

    private void _init()
    {
        UISprite circle = getView("cardCircle") as UISprite;
        circle.visible = true;
        circle.onFinish = _onCardCircleFinish;
        circle.play();
        circle.loop = false;
        UISprite glow = getView("cardGlow") as UISprite;
        glow.visible = false;
        glow.stop();
    }
    
    private void _onCardCircleFinish()
    {
        UISprite circle = getView("cardCircle") as UISprite;
        circle.visible = false;
        circle.stop();
        UISprite glow = getView("cardGlow") as UISprite;
        glow.visible = true;
        glow.play();
    }
}
