/*
 * A window with a bar that adds the energy-and-diamond bar layout to its own JSON before building.
 * It can also bind the coins and diamonds labels to the user's wallet. addCoinsAndDiamonds needs
 * the views that fromJSON creates, so it must run afterwards, and updateCoinsAndDiamonds refreshes
 * the values later.
 */
using System.Collections;
using System;
[Serializable]
public class UIEADBarWindow : UIWindowWithBar
{
	
protected CoinCount m_coins;

protected CoinCount m_diamonds;

public UIEADBarWindow(Game p_game) : base(p_game)
{
}

public virtual  void addCoinsAndDiamonds()
{
m_coins = new CoinCount(getView("coins") as UILabel);
m_diamonds = new CoinCount(getView("diamonds") as UILabel);
addElement(m_coins);
addElement(m_diamonds);
Wallet wallet = ((User)m_game.user).wallet;
if (null != m_diamonds)
{
// Diamonds are set and then ticked toward the same value, while coins are only set.
m_diamonds.value = wallet.diamond;
m_diamonds.tickToValue(wallet.diamond);
}
if (null != m_coins)
{
m_coins.value = wallet.igc;
}
}

public virtual  void updateCoinsAndDiamonds()
{
Wallet wallet = ((User)m_game.user).wallet;
if (null != m_diamonds)
{
m_diamonds.value = wallet.diamond;
m_diamonds.tickToValue(wallet.diamond);
}
if (null != m_coins)
{
m_coins.value = wallet.igc;
}
}

public override void fromJSON(Hashtable p_obj, System.Boolean p_isChild)
{
Hashtable h = UIContainer.loadFile("UIData/EnergyAndDiamondBar");
ArrayList kids = p_obj["children"] as ArrayList;
// Contains uses Hashtable equality, which is reference equality, so the bar is skipped only when
// this exact table object is already a child. p_obj must contain a children list, and that list is
// changed in place.
if (!kids.Contains(h))
{
kids.Add(h);
}
m_doFromJson = false;
base.fromJSON(p_obj, p_isChild);
}

public override void dispose()
{
base.dispose();
m_coins = null;
m_diamonds = null;
}
}
