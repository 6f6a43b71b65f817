/*
 * Shows a popup for buying energy with diamonds and fills its labels from the user's energy price,
 * recovered energy, remaining purchase count and wallet. The constructor loads the layout and runs
 * _setupLocal, which builds the text, wires the buttons and grays out the buy button when no
 * purchases remain. buyEngergy either spends diamonds through PurchaseUtil or opens a confirm
 * popup that leads to the diamond store. m_clickable blocks repeated clicks while a purchase is
 * pending, and refreshWindow redraws the counts and reopens clicks afterwards. Closing goes
 * through toLanding, whose result depends on isToLanding.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BuyEnergyPopup : UIEADBarWindow
{
	/// <summary>
	/// When true, the close callback returns to the landing screen through the base class; when
	/// false it only disposes this popup.
	/// </summary>
	public bool isToLanding = false;
	
	/// <summary>
	/// VIP purchase limits in order, so entry i belongs to VIP level i+1; _setupLocal prints one
	/// line per entry.
	/// </summary>
	private UnityScript.Lang.Array m_vipCanBuy = new UnityScript.Lang.Array(new object[] {
		2,
		3,
		4,
		5,
		6,
		7,
		8,
		9});
	
	/// <summary>
	/// Guards buyEngergy against a second click; cleared when a purchase starts, and set again by
	/// refreshWindow, by toBuyDiamond, or when a confirm popup is shown instead.
	/// </summary>
	private bool m_clickable = true;
	
	public BuyEnergyPopup(Game p_game) : base(p_game)
	{
		parseFile("UIData/BuyEnergyPopup");
		name = "BuyEnergyPopup";
		_setupLocal();
	}
	
	private void _setupLocal()
	{
		m_clickable = true;
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		UILabel energyLabel = getView("energyLabel") as UILabel;
		UILabel buyEnergyLabel = getView("buyEnergyLabel") as UILabel;
		UIButton buyEnergyBtn = getView("buyEnergyBtn") as UIButton;
		UIButton buyDiamondBtn = getView("buyDiamondBtn") as UIButton;
		UILabel discriptionLabel = getView("discriptionLabel") as UILabel;
		UILabel discriptionLabel1 = getView("discriptionLabel1") as UILabel;
		UILabel VIPCanBuyLabel = getView("VIPCanBuyLabel") as UILabel;
		UIImage activity = getView("activity") as UIImage;
		energyLabel.text = m_game.user.recoverEnergy.ToString();
		buyEnergyLabel.text = m_game.user.energyPrice.ToString();
		// Rich-text markers wrapped around each number so it shows bold and coloured inside the
		// localized sentence.
		string vip_begin = "<b><color=#F1B803> ";
		string vip_end = " </color></b>";
		
		// Alternates localized fragments with the remaining purchase count, the diamond price and
		// the energy recovered, each number wrapped in the markers.
		discriptionLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_LABEL_DISCRIPTION" ), vip_begin), m_game.user.canPurchaseEnergy), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION2")), vip_begin), m_game.user.energyPrice), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION3")), vip_begin), m_game.user.recoverEnergy), vip_end),  Localization.getString("TXT_LABEL_DISCRIPTION4"));
		
		string vipTxt = "";
		// Builds one line per VIP entry; for i = 0 the line reads 1, the first fragment, 2, the
		// second fragment, then a newline.
		for(int i = 0;i< m_vipCanBuy.length;i++)
		{
			vipTxt = RuntimeServices.op_Addition(vipTxt,RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(i +1, Localization.getString("TXT_LABEL_VIP_CANBUYTIMES")), m_vipCanBuy[i]),Localization.getString("TXT_LABEL_VIP_CANBUYTIMES2")),"\n"));
		}
		
		VIPCanBuyLabel.text = vipTxt;
		
		buyEnergyBtn.addClickCallback(new CallableDelegate(new System.Action<UIButton>(this.buyEngergy)));
		buyDiamondBtn.addClickCallback(new CallableDelegate(new System.Action(this.toBuyDiamond)));
		// With no purchases left, the description is cut to the count plus a closing fragment, and
		// the button is grayed in all three states with its callbacks removed, so buyEngergy can
		// no longer be reached from it.
		if(m_game.user.canPurchaseEnergy <1 )
		{
			discriptionLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_LABEL_DISCRIPTION" ), vip_begin), m_game.user.canPurchaseEnergy), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION5"));
			// VIP level 8 and above get a different closing fragment than lower levels.
			if(m_game.user.vipLv >= 8)
			discriptionLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_LABEL_DISCRIPTION" ), vip_begin), m_game.user.canPurchaseEnergy), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION6"));
			buyEnergyBtn.normalState = "Mission/V2/btn_gray";
			buyEnergyBtn.overState = "Mission/V2/btn_gray";
			buyEnergyBtn.downState = "Mission/V2/btn_gray";
			buyEnergyBtn.wipeCallbacks();
			
		}
		
		Wallet wallet = m_game.user.wallet;
		if(!(RuntimeServices.EqualityOperator(null, m_diamonds)))
		{
			// Both value and tickToValue get the current balance here, unlike refreshWindow, which
			// starts from the old count.
			m_diamonds.value = wallet.diamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		
		if(!(RuntimeServices.EqualityOperator(null, m_coins)))
		{
			m_coins.value = wallet.igc;	
		}
		
		// Activity 1 shows the activity image and moves both description labels down by 40, from 0
		// and 65 to 40 and 105.
		if(m_game.user.isInActivity(1))
		{
			activity.visible=true;
			discriptionLabel.y = 40;
			discriptionLabel1.y = 105;
		}else
		{
			activity.visible=false;
			discriptionLabel.y = 0;
			discriptionLabel1.y = 65;
		}
		
		// Return only disposes, while close goes through toLanding and may change screens.
		addReturnCallback(new CallableDelegate(new System.Action(this.close)));
		addCloseCallback(new CallableDelegate(new System.Action(this.toLanding)));
	}
	
	/// <summary>
	/// The three branches cover every case: enough purchases and diamonds starts the purchase;
	/// otherwise a confirm popup says whether purchases or diamonds ran out and offers the store.
	/// Only the popup branches reopen m_clickable; after a purchase it stays closed until
	/// refreshWindow or toBuyDiamond runs.
	/// </summary>
	private void buyEngergy( UIButton p_button)
	{
		if(!m_clickable)
		{
			return;	
		}
		m_clickable = false;
		ConfirmPopup _popup = null;
		if(m_game.user.canPurchaseEnergy >= 1 && m_game.user.wallet.diamond >= m_game.user.energyPrice)
		{
			// A StoreItemVo with storeItemId 0 is what costDiamond receives to start the energy
			// purchase.
			PurchaseUtil util = new PurchaseUtil(m_game);
			StoreItemVo item = new StoreItemVo();
			item.storeItemId = 0;	
			util.costDiamond(item);
		}
		else if(m_game.user.canPurchaseEnergy < 1)
		{
			_popup = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
			_popup.setText(Localization.getString("TXT_LABEL_TIPS" ), Localization.getString("TXT_LABEL_NO_BUY_ENERGY_TIME"));
			_popup.setButtonText(Localization.getString("TXT_BUTTON_BUYDIAMOND"), Localization.getString("TXT_BUTTON_CANCEL"));
			_popup.addCallback(new CallableDelegate(new System.Action(this.toBuyDiamond)));
			m_clickable = true;
		}
		else if(m_game.user.wallet.diamond < m_game.user.energyPrice)
		{
			_popup = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
			_popup.setText(Localization.getString("TXT_LABEL_TIPS" ), Localization.getString("TXT_LABEL_LACKDIAMOND"));
			_popup.setButtonText(Localization.getString("TXT_BUTTON_BUYDIAMOND"), Localization.getString("TXT_BUTTON_CANCEL"));
			_popup.addCallback(new CallableDelegate(new System.Action(this.toBuyDiamond)));
			m_clickable = true;
		}

	}
	
	/// <summary>
	/// Redraws after a purchase: the diamond counter is set to oldDiamond and ticked toward the
	/// current balance, then the labels and description are rebuilt as in _setupLocal, including
	/// the grayed button when purchases ran out. The VIP list and activity layout are left as they
	/// were.
	/// </summary>
	public virtual void refreshWindow(int oldDiamond)
	{
		m_clickable = true;
		UILabel energyLabel = getView("energyLabel") as UILabel;
		UILabel buyEnergyLabel = getView("buyEnergyLabel") as UILabel;
		UILabel discriptionLabel = getView("discriptionLabel") as UILabel;
		UIButton buyEnergyBtn = getView("buyEnergyBtn") as UIButton;
		Wallet wallet = m_game.user.wallet;
		
		if(!(RuntimeServices.EqualityOperator(null, m_diamonds)))
		{
			m_diamonds.value = oldDiamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		
		if(!(RuntimeServices.EqualityOperator(null, m_coins)))
		{
			m_coins.value = wallet.igc;	
		}
		energyLabel.text = m_game.user.recoverEnergy.ToString();
		buyEnergyLabel.text = m_game.user.energyPrice.ToString();
		string vip_begin = "<b><color=#F1B803> ";
		string vip_end = " </color></b>";
		discriptionLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_LABEL_DISCRIPTION" ), vip_begin), m_game.user.canPurchaseEnergy), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION2")), vip_begin), m_game.user.energyPrice), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION3")), vip_begin), m_game.user.recoverEnergy), vip_end),  Localization.getString("TXT_LABEL_DISCRIPTION4"));
		if(m_game.user.canPurchaseEnergy < 1)
		{
			discriptionLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_LABEL_DISCRIPTION" ), vip_begin), m_game.user.canPurchaseEnergy), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION5"));
			if(m_game.user.vipLv >= 8)
			discriptionLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_LABEL_DISCRIPTION" ), vip_begin), m_game.user.canPurchaseEnergy), vip_end), Localization.getString("TXT_LABEL_DISCRIPTION6"));
			buyEnergyBtn.normalState = "Mission/V2/btn_gray";
			buyEnergyBtn.overState = "Mission/V2/btn_gray";
			buyEnergyBtn.downState = "Mission/V2/btn_gray";
			buyEnergyBtn.wipeCallbacks();
		}
	}
	
	/// <summary>
	/// Clears the shared apiData before setting storeCategory so no earlier keys reach the store,
	/// sends GOTO_STORE, wipes the overlay screens and disposes this popup.
	/// </summary>
	private void toBuyDiamond()
	{
		m_clickable = true;
		Services.BaseService.apiData.Clear();
		Services.BaseService.apiData["storeCategory"] = 10;
		m_game.handleMessage(0, GameState.GOTO_STORE);		
		UILayer ui = (UILayer)m_game.getUI();
		ui.wipeOver();
		dispose();
	}
	
	
	public virtual void close()
	{
		dispose();
	}
	
	/// <summary>
	/// The UI layer is fetched before base.toLanding runs so wipeOver can still be called on it
	/// afterwards; with no game nothing happens.
	/// </summary>
	public override void toLanding()
	{
		if(isToLanding)
		{
			if(null != m_game)
			{
				UILayer ui = m_game.getUI();
				base.toLanding();
				ui.wipeOver();
			}
		}
		else
		{
			dispose();	
		}
	}
	
	public override void dispose()
	{
		base.dispose();
	}
}
