using System;

/// <summary>
/// Screen ids (UIScreenFactory) by screen class name.
/// </summary>
[Serializable]
public class UIScreenType
{
	public static int EnhancePlayerScreenV2 = UIScreenFactory.ENHANCE_PLAYER_SCREEN;
}
