using System;

/// <summary>
/// Over screen that advertises the player's one-time discount offers: "buyButton" opens the store,
/// where the offered items carry their sale price, and "closeButton" closes it. Tutorial steps wait
/// while it is visible (NoOverScreens looks it up by name).
/// </summary>
[Serializable]
public class DiscountOfferScreen : UIWindow
{
	private Game m_game;

	public DiscountOfferScreen(Game p_game)
	{
		m_game = p_game;
		parseFile("UIData/DiscountOfferScreen");
		name = "discountOfferScreen";
		(getView("screenBackground") as UIButton).addClickCallback(new ClickCallable(doNothing));
		(getView("closeButton") as UIButton).addClickCallback(new ClickCallable(dispose));
		(getView("buyButton") as UIButton).addClickCallback(new ClickCallable(toStore));
		fadeIn();
	}

	/// <summary>
	/// With no category set, the store opens on its default (diamond) tab.
	/// </summary>
	private void toStore()
	{
		BaseService.apiData.Clear();
		m_game.handleMessage(GameState.MSG_CHANGE_STATE, GameState.GOTO_STORE);
		dispose();
	}

	private void doNothing()
	{
	}

	public override void dispose()
	{
		base.dispose(true);
		m_game = null;
	}
}
