/*
 * A card view that shows one Card's data in named child views, built from a shared UIData/UICard
 * layout plus JSON for the instance. fromJSON applies the default table and then the given one,
 * and caches the child views by name. assignCard stores the card, lays the children out through
 * resizeCard when needed, and hands the child views to CardConstants to fill. m_isDirty is raised
 * by a change of card type or by setting width or height, so the layout is recomputed only after
 * the size or the kind of card changes.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UICard : CardFlip
{
	private bool m_isDirty;

	private bool m_showMedals;

	private Card m_card;

	private UILabel m_name;

	private UIImage m_stripe;

	private UIImage m_powerup;

	private UIPageTable m_pips;

	private UILabel m_ratingText;

	private UILabel m_rating;

	private UIImage m_icon;

	private UILabel m_position;

	private UIImage m_signature;

	private UIImage m_medal;

	private UILabel m_medalCount;

	public UICard()
	{
		m_isDirty = true;
		m_showMedals = true;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		// The three button states always come from the default file. They overwrite any states the
		// instance JSON gave, because p_obj is applied second and would otherwise replace them.
		Hashtable defaultObj = UIContainer.loadFile("UIData/UICard");
		p_obj["normalState"] = (defaultObj["normalState"] as Hashtable);
		p_obj["overState"] = (defaultObj["overState"] as Hashtable);
		p_obj["downState"] = (defaultObj["downState"] as Hashtable);
		base.fromJSON(defaultObj, false);
		base.fromJSON(p_obj, p_isChild);
		// The card adds itself to m_subViews under its own name.
		if (null != (object)m_subViews)
		{
			m_subViews[name] = this;
		}
		this._setupLocal();
	}

	/// <summary>
	/// Children are looked up once by fixed names. The medal image and medal count stay null, so
	/// CardConstants receives null for both.
	/// </summary>
	private void _setupLocal()
	{
		UIPageTable pips = (getView("uipips") as UIPageTable);
		CardConstants.drawGenerationPips(pips);
		m_pips = pips;
		m_name = (getView("uiname") as UILabel);
		m_stripe = (getView("uistripe") as UIImage);
		m_powerup = (getView("uipowerup") as UIImage);
		m_ratingText = (getView("uiratingText") as UILabel);
		m_rating = (getView("uirating") as UILabel);
		m_icon = (getView("uiicon") as UIImage);
		m_position = (getView("uiposition") as UILabel);
		m_signature = (getView("uisignature") as UIImage);
		m_medal = null;
		m_medalCount = null;
	}

	public virtual void assignCard(Card p_card)
	{
		assignCard(p_card, false);
	}

	/// <summary>
	/// The card is marked dirty only when a previous card existed and the type differs. A first
	/// assignment relies on the true value the constructor sets. Type 4 is drawn as a player card
	/// and shows medals according to m_showMedals.
	/// </summary>
	public virtual void assignCard(Card p_card, bool p_powerup)
	{
		if ((null != (object)p_card) && ((null != (object)m_card) && (p_card.type != m_card.type)))
		{
			m_isDirty = true;
		}
		m_card = p_card;
		resizeCard();
		if (m_card.type == 4)
		{
			CardConstants.instance().drawPlayerCard((PlayerCard)m_card, this, m_name, m_stripe, m_powerup, p_powerup, m_pips, m_ratingText, m_rating, m_icon, m_position, m_signature, m_medal, m_medalCount, m_showMedals);
		}
		else
		{
			// The field, not getView: in a swipe list's cell the view is renamed "uiratingText.i,j".
			m_ratingText.visible = false;
			CardConstants.instance().drawOtherCard(m_card, this, m_name, m_stripe, m_powerup, p_powerup, m_pips, m_ratingText, m_rating, m_icon, m_position, m_signature, false, m_medal, m_medalCount);
		}
	}

	public virtual object showMedals
	{
		set
		{
			m_showMedals = RuntimeServices.UnboxBoolean(value);
		}
	}

	/// <summary>
	/// While no card is assigned the flag stays raised. Type 4 uses the player layout and type 3
	/// the gear layout; any other type only clears the flag and leaves the children where they are.
	/// </summary>
	public virtual void resizeCard()
	{
		if (!m_isDirty)
		{
			return;
		}
		if (null == (object)m_card)
		{
			return;
		}
		int cardType = m_card.type;
		if (cardType == 4)
		{
			resizePlayer();
		}
		else if (cardType == 3)
		{
			resizeGear();
		}
		m_isDirty = false;
	}

	/// <summary>
	/// Positions are fractions of the card's own size. For a 200x300 card the stripe sits at y 255
	/// with height 45, the name label fills the stripe, and the name font size is (int)(300*0.07) =
	/// 21.
	/// </summary>
	private void resizePlayer()
	{
		UIContainer self = this;
		UIContainer powerup = m_powerup;
		UIContainer stripe = m_stripe;
		UILabel nameLabel = m_name;
		UILabel ratingLabel = m_rating;
		UILabel ratingTextLabel = m_ratingText;
		UILabel posLabel = m_position;
		UIContainer pips = m_pips;
		UIContainer signature = m_signature;
		UIContainer icon = m_icon;
		string font = "Fonts/msyh";
		powerup.x = self.width * 0.3f;
		powerup.y = self.height * 0.02f;
		powerup.width = self.width * 0.16f;
		powerup.height = self.height * 0.16f;
		stripe.x = 0;
		stripe.width = self.width;
		stripe.y = self.height * 0.85f;
		stripe.height = self.height * 0.15f;
		nameLabel.y = stripe.y;
		nameLabel.height = stripe.height;
		nameLabel.width = stripe.width;
		nameLabel.alignment = TextAnchor.MiddleLeft;
		nameLabel.strokeWeight = 2;
		nameLabel.size = (int)(self.height * 0.07f);
		nameLabel.font = font;
		ratingLabel.font = font;
		ratingLabel.richText = false;
		ratingLabel.x = self.width * 0.06f;
		ratingLabel.y = self.height * 0.07f;
		ratingLabel.width = self.width * 0.24f;
		ratingLabel.height = self.height * 0.17f;
		ratingLabel.alignment = TextAnchor.MiddleCenter;
		ratingLabel.size = (int)(self.height * 0.12f * UIElement.getXFactor());
		ratingLabel.color = Color.white;
		ratingLabel.strokeWeight = 2;
		// The rating text is 1.2 times as wide as the rating and centred above it. With a rating
		// at x 12 and width 48, the text width is 57.6 and x is 12 + (48-57.6)*0.5 = 7.2. Its
		// height is 0.15 of the rating's height, and it sits directly above the rating.
		ratingTextLabel.width = ratingLabel.width * 1.2f;
		ratingTextLabel.x = ratingLabel.x + (ratingLabel.width - ratingTextLabel.width) * 0.5f;
		ratingTextLabel.height = ratingLabel.height * 0.15f;
		ratingTextLabel.y = ratingLabel.y - ratingTextLabel.height;
		ratingTextLabel.alignment = TextAnchor.MiddleCenter;
		ratingTextLabel.size = (int)(self.height * 0.06f * UIElement.getXFactor());
		icon.x = 0;
		icon.width = self.width;
		icon.y = 0;
		icon.height = self.height;
		posLabel.font = font;
		posLabel.richText = false;
		posLabel.color = Color.white;
		posLabel.x = self.width * 0.72f;
		posLabel.y = self.height * 0.02f;
		posLabel.width = self.width * 0.15f;
		posLabel.height = self.height * 0.1f;
		posLabel.outline = false;
		posLabel.size = (int)(self.height * 0.06f * UIElement.screenXFactor());
		posLabel.alignment = TextAnchor.MiddleCenter;
		pips.y = self.height * 0.12f;
		pips.x = self.width * 0.84f;
		float pipsWidth = self.width * 0.14f;
		float pipsHeight = self.height * 0.1f;
		// Pips are spaced at 0.77 of a pip's height, so neighbouring pips overlap. For a height of
		// 30 they sit at y 0, 23.1 and 46.2.
		for (int i = 0; i < pips.numChildren; i++)
		{
			UIContainer pip = (pips.getChildAt(i) as UIContainer);
			pip.width = pipsWidth;
			pip.height = pipsHeight;
			pip.y = pipsHeight * 0.77f * i;
		}
		signature.x = self.width * 0.04f;
		signature.y = self.height * 0.36f;
		signature.width = self.width * 0.18f;
		signature.height = self.height * 0.4f;
	}

	/// <summary>
	/// The stripe runs across the top, and the rating and position labels share one box near the
	/// bottom. Their text is cleared here; assignCard calls resizeCard before drawing, so
	/// CardConstants writes the text afterwards.
	/// </summary>
	private void resizeGear()
	{
		UIContainer self = this;
		UIContainer powerup = m_powerup;
		UIContainer stripe = m_stripe;
		UILabel nameLabel = m_name;
		UILabel ratingLabel = m_rating;
		UILabel posLabel = m_position;
		UIContainer icon = m_icon;
		string font = "Fonts/msyh";
		stripe.x = self.width * 0.032f;
		stripe.y = self.height * 0.02f;
		stripe.width = self.width * 0.936f;
		stripe.height = self.height * 0.126f;
		powerup.x = self.width * 0.05f;
		powerup.y = self.height * 0.15f;
		powerup.width = self.width * 0.16f;
		powerup.height = self.height * 0.16f;
		nameLabel.y = stripe.y;
		nameLabel.height = stripe.height;
		nameLabel.x = stripe.x;
		nameLabel.width = stripe.width;
		nameLabel.size = (int)(self.height * 0.08f);
		nameLabel.font = font;
		nameLabel.rotation = 0;
		nameLabel.alignment = TextAnchor.MiddleCenter;
		nameLabel.strokeWeight = 1;
		icon.x = 0;
		icon.y = 0;
		icon.width = self.width;
		icon.height = self.height;
		ratingLabel.font = font;
		posLabel.font = font;
		ratingLabel.bold = false;
		posLabel.bold = false;
		ratingLabel.x = self.width * 0.15f;
		ratingLabel.y = self.height * 0.73f;
		ratingLabel.width = self.width * 0.7f;
		ratingLabel.height = self.height * 0.25f;
		ratingLabel.alignment = TextAnchor.UpperLeft;
		posLabel.alignment = TextAnchor.UpperLeft;
		posLabel.text = string.Empty;
		ratingLabel.text = string.Empty;
		ratingLabel.strokeWeight = 1;
		posLabel.x = self.width * 0.15f;
		posLabel.y = ratingLabel.y;
		posLabel.width = self.width * 0.7f;
		posLabel.height = ratingLabel.height;
		posLabel.outline = true;
		posLabel.strokeColor = Color.grey;
		posLabel.strokeWeight = 1;
		posLabel.color = Color.grey;
		ratingLabel.size = (int)(self.height * 0.07f * UIElement.screenXFactor());
		// The position label takes the same font size as the rating label.
		posLabel.size = ratingLabel.size;
		ratingLabel.richText = true;
	}

	/// <summary>
	/// Hiding also sets all three button states to one plain card image through the UIButton state
	/// setters. Showing the children again does not restore the previous images.
	/// </summary>
	public virtual void setUpInPlayerSearch(bool p_visible)
	{
		m_name.visible = p_visible;
		m_stripe.visible = p_visible;
		m_powerup.visible = p_visible;
		m_ratingText.visible = p_visible;
		m_rating.visible = p_visible;
		m_icon.visible = p_visible;
		m_position.visible = p_visible;
		m_signature.visible = p_visible;
		(getView("uipips") as UIPageTable).visible = p_visible;
		if (!p_visible)
		{
			normalState = "Mission/V2/card";
			overState = "Mission/V2/card";
			downState = "Mission/V2/card";
		}
	}

	/// <summary>
	/// Setting a new size only marks the layout dirty; the children move at the next resizeCard,
	/// which assignCard calls.
	/// </summary>
	public override float width
	{
		set
		{
			base.width = value;
			m_isDirty = true;
		}
	}

	public override float height
	{
		set
		{
			base.height = value;
			m_isDirty = true;
		}
	}
}
