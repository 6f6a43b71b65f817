using System;

/// <summary>
/// A container that is a whole screen, popup or widget built from its own layout file.
/// </summary>
[Serializable]
public class UIWindow : UIContainer
{
	public UIWindow() : base(true)
	{
	}
}
