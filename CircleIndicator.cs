/*
 * Runs the same circle-then-glow sequence on the mark sprites: the circle plays once, and its
 * onFinish hides it and starts the glow. setScale resizes both sprites together.
 */
using System;
using Boo.Lang;

[Serializable]
public class CircleIndicator : UIContainer
{
	public CircleIndicator (bool p_init) : base (p_init)
	{
		parseFile("UIData/CircleIndicator");
		_init();
	}
    
	public virtual void setScale (float p_scale)
	{
        // Both are scaled so the glow stays matched to the circle, whichever one is showing.
        UISprite circle = getView("markCircle") as UISprite;
        circle.scale = p_scale;
        UISprite glow = getView("markGlow") as UISprite;
        glow.scale = p_scale;
	}
    
	private void _init ()
	{
		UISprite circle = getView("markCircle") as UISprite;
		circle.visible = true;
		circle.onFinish = _onMarkCircleFinish;
		circle.play();
		circle.loop = false;
		UISprite glow = getView("markGlow") as UISprite;
		glow.visible = false;
		glow.stop();
	}
	
	private void _onMarkCircleFinish()
	{
		UISprite circle = getView("markCircle") as UISprite;
		circle.visible = false;
		circle.stop();
		UISprite glow = getView("markGlow") as UISprite;
		glow.visible = true;
		glow.play();
	}
}
