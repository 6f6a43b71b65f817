using System;

/// <summary>
/// Screen ids (UIScreenFactory) of the popups shown by card animations.
/// </summary>
[Serializable]
public class BehaviourType
{
	public static int InfoPopup = UIScreenFactory.NOTICE_POPUP;
}
