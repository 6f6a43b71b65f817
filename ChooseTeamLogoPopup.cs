using System;
using Boo.Lang;

/// <summary>
/// Logo picker shown over CreateTeamScreen. Button "logoBtn" + n shows the logo at picker position
/// n (1..12) and "logoSelect" + n marks the one chosen; choosing a logo hands its id to the close
/// callback and closes the popup, the close button closes it with no choice.
/// </summary>
[Serializable]
public class ChooseTeamLogoPopup : UIWindow
{
	/// <summary>
	/// The logo id chosen; the opener sets it to the team's current logo before showing the popup.
	/// </summary>
	[NonSerialized]
	public static int m_selectedLogo;

	/// <summary>
	/// Logo ids in picker order, position 1 first; CreateTeamScreen maps positions to ids the same way.
	/// </summary>
	[NonSerialized]
	private static int[] s_logoIds = new int[] { 36, 4, 23, 28, 24, 31, 1, 2, 3, 41, 5, 6 };

	private Action<int> m_closeCallback;

	public ChooseTeamLogoPopup(Game p_game)
	{
		parseFile("UIData/ChooseTeamLogoPopup");
		name = "chooseTeamLogoPopup";
		_setupLocal();
		fadeIn();
	}

	private void _setupLocal()
	{
		// Background clicks are consumed so taps outside the box do nothing.
		(getView("screenBackground") as UIButton).addClickCallback(new ClickCallable(doNothing));
		(getView("closeButton") as UIButton).addClickCallback(new ClickCallable(dispose));
		for (int i = 1; i <= s_logoIds.Length; i++)
		{
			string logo = "Logo/a" + s_logoIds[i - 1];
			UIButton logoBtn = getView("logoBtn" + i) as UIButton;
			logoBtn.normalState = logo;
			logoBtn.overState = logo;
			logoBtn.downState = logo;
			logoBtn.addClickCallback(new ClickCallable<UIButton>(onClickLogo));
			(getView("logoSelect" + i) as UIImage).visible = (s_logoIds[i - 1] == m_selectedLogo);
		}
	}

	/// <summary>
	/// The position is the number after "logoBtn" in the button's name.
	/// </summary>
	private void onClickLogo(UIButton p_button)
	{
		int position = int.Parse(p_button.name.Substring("logoBtn".Length));
		m_selectedLogo = s_logoIds[position - 1];
		if (null != m_closeCallback)
		{
			m_closeCallback(m_selectedLogo);
		}
		dispose();
	}

	public virtual void addCloseCallback(Action<int> p_callback)
	{
		m_closeCallback = p_callback;
	}

	private void doNothing()
	{
	}

	public override void dispose()
	{
		base.dispose(true);
		m_closeCallback = null;
	}
}
