/*
 * Shows the box reward held in the user's boxRewards table and closes when the continue button is
 * clicked. The constructor parses the layout and binds dispose through addListener. _setup then
 * reads the reward type and gift name. Calling addListener again replaces the continue handler.
 */
using System;
using Boo.Lang;

[Serializable]
public class BoxRewardsPopup : UIWindow
{
	private Game m_game;

	public  BoxRewardsPopup (Game p_game)
	{
		this.parseFile ("UIData/BoxRewardsPopup");
		m_game = p_game;
		addListener(new ClickCallable(dispose));
		
		_setup();	
	}

	private void _setup ()
	{
		var message = getView("tipsLbl") as UILabel;
		var gift = getView("gift") as UIImage;
		// Types 23 and 24 also raise the user's key counts before the key labels below are
		// written, so those labels show the new totals; any other type keeps the layout's image
		// and the counts.
		var type = UnityScript.Lang.UnityBuiltins.parseInt(m_game.user.boxRewards["type"].ToString());

		if(21 == type){//gold_Box
			gift.image = "Store/Golden_Box";
		}else if(22 == type){//silver_Box
			gift.image = "Store/Silver_Box";
		}else if(23 == type){//gold_key
			gift.image = "Store/Golden_Key";
			m_game.user.goldKey = m_game.user.goldKey + 1; 
		}else if(24 == type){//silver_key
			gift.image = "Store/Silver_Key";
			m_game.user.silverKey = m_game.user.silverKey + 1;
		}
		
		var name = m_game.user.boxRewards["giftName"].ToString();
		message.text = Localization.getString("TXT_LABEL_BOXREWARD1")+name+Localization.getString("TXT_LABEL_BOXREWARD2");
		(getView("goldKeyLabel") as UILabel).text = "x "+ m_game.user.goldKey;
		(getView("silverKeyLabel") as UILabel).text = "x "+ m_game.user.silverKey;
	}
	
	
	public virtual void addListener (ICallable p_function)
	{
		var closeButton = getView ("continueButton") as UIButton;
		closeButton.wipeCallbacks();
		closeButton.addClickCallback(p_function);
	}

	public override void dispose ()
	{
		dispose(true, true);
	}
}
