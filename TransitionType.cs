using System;

/// <summary>
/// Screen ids (UIScreenFactory) of the popups the store opens over itself.
/// </summary>
[Serializable]
public class TransitionType
{
	public static int CONFIRM_POPUP = UIScreenFactory.CONFIRM_POPUP;
	public static int INFO_POPUP_NO_ICON = UIScreenFactory.NOTICE_POPUP;
}
