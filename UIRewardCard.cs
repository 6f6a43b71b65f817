/*
 * Builds a reward card view from a shared layout template, then fills it in and lays it out for
 * one RewardCard. fromJSON merges the template with this instance's data and caches the named
 * child labels and images. assignCard must come after it, since it writes to those cached views
 * without null checks. assignCard sets the text and picks image paths from the card's type, tier,
 * generation and portrait. resizeCard then places every child as fractions of the card's own width
 * and height, with one layout for player cards and another for gear cards.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class UIRewardCard : UIWindow
{
	RewardCard m_rewardCard;
	UILabel m_name;
	UILabel m_rating;
	UILabel m_ratingText;
	UILabel m_position;
	UIImage m_icon;
	UIImage m_stripe;
	UIImage m_cardBG;
	
	public virtual void UICard()
	{
	}
	
	public override void fromJSON( Hashtable p_obj, bool p_isChild )
	{
		
		
		// The template is applied first and p_obj second, so any value given for this instance
		// overrides the template's.
		Hashtable cardJSON = (Hashtable)UIContainer.loadFile( "UIData/RewardCard" );

		base.fromJSON(cardJSON, false);
		base.fromJSON(p_obj, p_isChild);
		
		// Registers the card under its own name in the sub-view map, when one exists.
		if( null != m_subViews )
			m_subViews[name] = this;
			
		_setupLocal();
	}
	
	/// <summary>
	/// The lookup strings must match the view names in the template exactly; the as casts yield
	/// null for a missing or differently typed view.
	/// </summary>
	void _setupLocal()
	{
		/////////////////////////////////// LOCALS
		m_name = getView("cardNameLabel") as UILabel;
		m_rating = getView("ratingLabel") as UILabel ;
		m_ratingText = getView("ratingTitileLabel") as UILabel ;
		m_position = getView("posotionLabel") as UILabel ;
		m_icon = getView("cardPotrait") as UIImage ;
		m_stripe = getView("cardNameBG") as UIImage ;
		m_cardBG = getView("cardBG") as UIImage ;
	}
	
	public virtual void assignCard( RewardCard p_rewardCard )
	{
		m_rewardCard = p_rewardCard;
		
		m_name.text = p_rewardCard.name;
		m_rating.text = p_rewardCard.rating.ToString();
		m_position.text = p_rewardCard.positionAbbreviation;
		
		m_icon.image = getCardIcon(p_rewardCard);
		m_stripe.image = getCardStripe(p_rewardCard);
		m_cardBG.image = getCardBackgroundLarge(p_rewardCard);
		
		// Layout runs after the text is set because the gear layout blanks the rating and position
		// text again.
		resizeCard();
	}
	
	public virtual void resizeCard()
	{
		// With no card assigned there is nothing to choose a layout by; card types other than
		// player or gear keep their current layout.
		if( null == m_rewardCard )
			return ;
			
		switch( m_rewardCard.cardType )
		{
		case (int)RosterTypes.PLAYER:
			resizePlayer();
			break;
			
		case (int)RosterTypes.GEAR:
			resizeGear();
			break;
		}
	}
	
	void resizeGear()
	{
		//background sizing
				
		UIContainer cardSize = this;
			
		UIContainer stripe = m_stripe;
		UILabel name = m_name;
		UILabel rating = m_rating;
		UILabel ratingText = m_ratingText;
		UILabel pos = m_position;
		UIContainer icon = m_icon;
		
		string font = "Fonts/msyh";

		// For a 200 by 300 card the stripe sits at x 6.4, y 6, with width 187.2 and height 37.8,
		// and the name font size is (int)(300 * .08) = 24.
		stripe.x = cardSize.width *.032f;
		stripe.y = cardSize.height *.02f;
		stripe.width = cardSize.width *.936f;
		stripe.height = cardSize.height *.126f;
		
		name.y = stripe.y;
		name.height = stripe.height;
		name.x = stripe.x;
		name.width = stripe.width;
		name.size = (int)(cardSize.height * .08f);
		name.font = font;
		name.rotation  = 0;
		name.alignment = TextAnchor.MiddleCenter;
		name.strokeWeight = 1;
		
		icon.x = 0;
		icon.y = 0;
		icon.width = cardSize.width;
		icon.height = cardSize.height;
		
		rating.font = font;
		pos.font = font;
		rating.bold = false;
		pos.bold = false;
		
		rating.x = cardSize.width * .15f;
		rating.y = cardSize.height * .73f;
		rating.width = cardSize.width * .7f;
		rating.height = cardSize.height * .25f;
		rating.alignment = TextAnchor.UpperLeft;
		pos.alignment = TextAnchor.UpperLeft;
		// Gear cards show no rating or position text, so whatever assignCard wrote is cleared
		// here.
		pos.text = "";
		rating.text = "";
		rating.strokeWeight = 1;
		
		
		pos.x = cardSize.width * .15f;
		pos.y = rating.y;
		pos.width = cardSize.width * .7f;
		pos.height = rating.height;
		pos.outline = true;
		pos.strokeColor = Color.grey;
		pos.strokeWeight =1;
		pos.color = Color.grey;
		rating.size = (int)(cardSize.height * .07f * screenXFactor());
		pos.size = rating.size;
		
		rating.richText = true;
		
		m_cardBG.x = 0;
		m_cardBG.width = cardSize.width;
		
		m_cardBG.y = 0;
		m_cardBG.height = cardSize.height;
	}
	
	void resizePlayer()
	{
		//background sizing
		UIContainer cardSize = this;
		
		string font = "Fonts/msyh";
		
		// A null or blank name hides the stripe and name label instead of laying them out.
		if( null != m_rewardCard.name && "" != m_rewardCard.name.Trim() )
		{
			m_stripe.x = 0;
			m_stripe.width = cardSize.width;
			m_stripe.y = cardSize.height *.85f;
			m_stripe.height = cardSize.height *.15f;
			
			m_name.y = m_stripe.y;
			m_name.height = m_stripe.height;
			m_name.width = m_stripe.width;
			m_name.alignment = TextAnchor.MiddleLeft;
			m_name.strokeWeight = 2;
			m_name.size = (int)(cardSize.height * .07f);
			m_name.font = font;
		}
		else
		{
			m_stripe.visible = false;
			m_name.visible = false;
		}

		m_rating.font = font;
		m_rating.richText = false;
			
		m_rating.x = cardSize.width * .06f;
		m_rating.y = cardSize.height * .07f;
		m_rating.width = cardSize.width * .24f;
		m_rating.height = cardSize.height * .17f;
		m_rating.alignment = TextAnchor.MiddleCenter;
		
		m_rating.size = (int)(cardSize.height * .12f * getXFactor());
		m_rating.color = Color.white;
		m_rating.strokeWeight = 2;
		
		// The title is 20 percent wider than the rating, centred over it, and ends exactly at the
		// rating's top edge; with rating x 12, width 48, y 21 and height 51, the title gets width
		// 57.6, x 7.2, height 7.65 and y 13.35.
		m_ratingText.width = m_rating.width *1.2f;
		m_ratingText.x = m_rating.x + (m_rating.width - m_ratingText.width)*.5f;
		m_ratingText.height = m_rating.height *.15f;
		m_ratingText.y = m_rating.y - m_ratingText.height;
		
		m_ratingText.alignment = TextAnchor.MiddleCenter;
		m_ratingText.size = (int)(cardSize.height * .06f * getXFactor());

		m_icon.x = 0;
		m_icon.width = cardSize.width;
		
		m_icon.y = 0;
		m_icon.height = cardSize.height;
		
		m_position.font = font;
		m_position.richText = false;
			
		m_position.color = Color.white;
			
		m_position.x = cardSize.width * .72f;
		m_position.y = cardSize.height * .02f;
		m_position.width = cardSize.width * .15f;
		m_position.height = cardSize.height * .1f;
		m_position.outline = false;
		
		m_position.size = (int)(cardSize.height * .06f * screenXFactor());
		m_position.alignment = TextAnchor.MiddleCenter;
		
		m_cardBG.x = 0;
		m_cardBG.width = cardSize.width;
		
		m_cardBG.y = 0;
		m_cardBG.height = cardSize.height;
	}
	
	public virtual string getCardIcon( RewardCard p_card )
	{
		string p = null;
		string cp = p_card.potrait.ToString();
		
		// Gear icons are renamed through this lookup, keyed by the portrait number as a string;
		// without an entry the portrait number itself is used. Player cards ignore the lookup, so
		// portrait 12 gives "Card Pieces/Player/Card12".
		Hashtable gearIconLookup = CardConstants.instance().gearIconLookup;
		
		if( null != gearIconLookup[ string.Empty + p_card.potrait ] )
			cp = gearIconLookup[ string.Empty + p_card.potrait ].ToString();
	
		if( (int)RosterTypes.PLAYER == p_card.cardType )
		{
			p = "Card Pieces/Player/Card" + p_card.potrait;
		}
		else
		{
			p = "Card Pieces/Gear/" + cp;
		}
		
		return p;
	}
	
	/// <summary>
	/// Tier picks the colour frame, gear frames come from the Gear folder, and the generation plus
	/// "_LG" is appended; a player HOF card of generation 2 gives "Card Pieces/Card_Gold_E2_LG".
	/// </summary>
	public virtual string getCardBackgroundLarge( RewardCard p_card )
	{
		string p = null;
		
		if( (int)RosterTypes.PLAYER == p_card.cardType )
		{
			switch( p_card.tier )
			{
			case (int)TierTypes.COMMUNITY:
				p = "Card Pieces/Card_Green_E";
				break;
				
			case (int)TierTypes.SEASONAL:
				p = "Card Pieces/Card_Blue_E";
				break;
				
			case (int)TierTypes.TIER_3:
				p = "Card Pieces/Card_Red_E";
				break;
				
			case (int)TierTypes.LEGACY:
				p = "Card Pieces/Card_Bronze_E";
				break;
				
			case (int)TierTypes.ALLSTAR:
				p = "Card Pieces/Card_Silver_E";
				break;
				
			case (int)TierTypes.HOF:
				p = "Card Pieces/Card_Gold_E";
				break;
			}
		}
		else
		{
			switch( p_card.tier )
			{
			case (int)TierTypes.COMMUNITY:
				p = "Card Pieces/Gear/Card_Green_E";
				break;
				
			case (int)TierTypes.SEASONAL:
				p = "Card Pieces/Gear/Card_Blue_E";
				break;
				
			case (int)TierTypes.TIER_3:
				p = "Card Pieces/Gear/Card_Red_E";
				break;
				
			case (int)TierTypes.LEGACY:
				p = "Card Pieces/Gear/Card_Bronze_E";
				break;
				
			case (int)TierTypes.ALLSTAR:
				p = "Card Pieces/Gear/Card_Silver_E";
				break;
				
			case (int)TierTypes.HOF:
				p = "Card Pieces/Gear/Card_Gold_E";
				break;
			}
		}
		
		p = p + p_card.generation + "_LG";
		
		return p;
	}
	
	public virtual string getCardStripe( RewardCard p_card )
	{
		string p = "Card Pieces/";
		
		int offset = 0;
		
		if( (int)RosterTypes.GEAR == p_card.cardType )
		{
			p = p + "Gear/";
			
			offset = 0;
			
			// Gear cards of NORMAL generation get an empty path, meaning no stripe image.
			if( (int)GenerationTypes.NORMAL == p_card.generation )
			{
				return string.Empty;
			}
		}
		
		int gen = p_card.generation + offset;
		// Generations above ELITE reuse the ELITE stripe art.
		gen = Mathf.Min(gen,(int)GenerationTypes.ELITE);
	
		switch( p_card.tier )
		{
		case (int)TierTypes.COMMUNITY:
			p = p + "CardHUD_Green_E";
			break;
			
		case (int)TierTypes.SEASONAL:
			p = p + "CardHUD_Blue_E";
			break;
			
		case (int)TierTypes.TIER_3:
			p = p + "CardHUD_Red_E";
			break;
			
		case (int)TierTypes.LEGACY:
			p = p + "CardHUD_Bronze_E";
			break;
			
		case (int)TierTypes.ALLSTAR:
			p = p + "CardHUD_Silver_E";
			break;
			
		case (int)TierTypes.HOF:
			p = p + "CardHUD_Gold_E";
			break;
		}
		
		// Naming follows the background but with the clamped generation, so a seasonal gear card
		// yields "Card Pieces/Gear/CardHUD_Blue_E", then that generation, then "_LG".
		p = p + gen + "_LG";
		
		return p;
	}
	
	/// <summary>
	/// Drops the references to the card data and cached views, so assignCard cannot be called again
	/// until fromJSON runs.
	/// </summary>
	public override void dispose()
	{
		m_rewardCard = null;
		m_name = null;
		m_rating = null;
		m_ratingText = null;
		m_position = null;
		m_icon = null;
		m_stripe = null;
		m_cardBG = null;
	}
}
