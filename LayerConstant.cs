using System;

/// <summary>
/// Screen ids (UIScreenFactory) shown on the layers around a match: the loading spinner while the
/// 3D court loads or unloads, the boosts offer and the error popup.
/// </summary>
[Serializable]
public class LayerConstant
{
	public static int MATCH_MAIN = UIScreenFactory.LOAD_SPINNER;
	public static int MATCH_BUYBOOSTS = UIScreenFactory.START_MATCH_POPUP;
	public static int ERROR_POPUP2 = UIScreenFactory.ERROR_POPUP;
}
