/*
 * Fills this screen's labels once, when it is built: the constructor loads the layout, then
 * _setupLocal copies the "totalFans", "newFans" and "newBlessing" entries of the static s_fansInfo
 * table into labels, and writes the user's current fans and wish counts.
 */
using System;

[System.Serializable]
public class FansInfoScreen : UIWindowWithBar
{
	[NonSerialized]
	public static System.Collections.Hashtable s_fansInfo;
	public FansInfoScreen(Game p_game) :
		base(p_game)
	{
		// The layout must load first, since _setupLocal looks up its labels with getView.
		parseFile("UIData/FansInfoScreen");
		name = "FansInfoScreen";
		this._setupLocal();
	}

	private void _setupLocal()
	{
		// s_fansInfo must be set before this screen is built; missing keys leave their labels
		// unchanged.
		System.Collections.Hashtable _dataValueMap = s_fansInfo;

		var _labelWinFans = getView("winFansLabel") as UILabel;
		var _labelYourFans = getView("yourFansLabel") as UILabel;
		var _labelYourBlessing = getView("yourBlessLabel") as UILabel;

		if (null != _dataValueMap["totalFans"])
		{
			// The "totalFans" value is shown as plain text in winFansLabel.
			string _percent = _dataValueMap["totalFans"].ToString();
			_labelWinFans.text = _percent;
		}

		if (null != _dataValueMap["newFans"])
		{
			(getView("selfFansLabel") as UILabel).text = _dataValueMap["newFans"].ToString();
		}

		if (null != _dataValueMap["newBlessing"])
		{
			(getView("selfBlessingLabel") as UILabel).text = _dataValueMap["newBlessing"].ToString();
		}

		// Unlike the lines above, these two labels are always set, from the user's data rather
		// than s_fansInfo.
		_labelYourFans.text = m_game.user.fans.currFans.ToString();
		_labelYourBlessing.text = m_game.user.wish.ToString();
	}
}
