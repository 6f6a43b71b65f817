/*
 * Shows the user's five-card lineup beside an opponent's, and each card can be flipped to reveal
 * its attribute panel. The constructor loads the layout and wires a background tap to dispose. The
 * caller must then call initForLeagueMatch or initForPVPMatch, which fills homeTeam, awayTeam and
 * both card arrays and then draws both sides. showStats maps a tapped card's view name back to an
 * index in those arrays.
 */
using System;
using Boo.Lang;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using System.Text.RegularExpressions;
using Array = UnityScript.Lang.Array;

[Serializable]
public class CompareTeamScreen : UIWindow
{
    private Game m_game;
    private Match m_match;
    private BaseTeamVo2 homeTeam;
    private BaseTeamVo2 awayTeam;
    /// <summary>
    /// Slot-ordered by sortPlayerCards: 0 center, 1 power forward, 2 small forward, 3 shooting
    /// guard, 4 point guard; the same index picks the "homeCard." or "awayCard." view.
    /// </summary>
    private Array homeCards;
    private Array awayCards;

	public CompareTeamScreen(Game p_game) 
	{
        m_game = p_game;
        m_match = m_game.getMatch();

		parseFile("UIData/CompareTeamScreen");

        _setup();
	}

    private void _setup()
    {
        UIButton background = getView("background") as UIButton;
        background.addClickCallback(dispose);   // dispose when going to tap blur area
    }

    /// <summary>
    /// The league opponent's players come as raw hashtables under
    /// leagueInfoVo["leagueTeam"]["players"], so they are sorted with p_rawData true to be built
    /// into PlayerCards.
    /// </summary>
    public virtual void initForLeagueMatch()
    {
        homeTeam = m_match.homeTeam.vo;
        homeCards = sortPlayerCards(m_game.user.deck.sortedLineup, false);

        awayTeam = m_game.user.nextOpponent;
        Hashtable currentLeagueInfoVo = m_game.getMatch().leagueInfoVo;
        Hashtable oppositeTeam = currentLeagueInfoVo["leagueTeam"] as Hashtable;
        awayCards = sortPlayerCards(
            (oppositeTeam["players"] as ArrayList).ToArray(), true);

        drawHomeTeam();
        drawAwayTeam();
    }

    /// <summary>
    /// Unlike the league case, the PvP opponent's players are already PlayerCards, so no conversion
    /// is requested.
    /// </summary>
    public virtual void initForPVPMatch()
    {
        homeTeam = m_match.homeTeam.vo;
        homeCards = sortPlayerCards(m_game.user.deck.sortedLineup, false);

        awayTeam = m_game.user.nextOpponent;
        awayCards = sortPlayerCards(awayTeam.players, false);

        drawHomeTeam();
        drawAwayTeam();
    }

    private void drawHomeTeam()
    {
        // home team
        for (var i = 0; i < homeCards.Count; i++)
        {
            var card = homeCards[i] as PlayerCard;
            // View names are "homeCard." plus the slot index; showStats parses this name back to
            // find the card.
            var uiCard = getView("homeCard." + i) as UICard;
            uiCard.assignCard(card);
            uiCard.addSwipeCallback(flipCard);
            uiCard.midFlip = new Action<UIButton>(showStats);
            uiCard.showMedals = false;   // make sure MVP icon hidden
        }
        // logo
        var homeLogo = getView("homeTeamLogo") as UIImage;
        homeLogo.image = "Logo/a" + homeTeam.logoId;
        // name
        var homeName = getView("homeTeamName") as UILabel;
        homeName.text = homeTeam.teamName.ToString();
    }

    private void drawAwayTeam()
    {
        // away team
        for (var i = 0; i < awayCards.Count; i++)
        {
            var card = awayCards[i] as PlayerCard;
            // Same wiring as the home side, with "awayCard." names that showStats reads back.
            var uiCard = getView("awayCard." + i) as UICard;
            uiCard.assignCard(card);
            uiCard.addSwipeCallback(flipCard);
            uiCard.midFlip = new Action<UIButton>(showStats);
            uiCard.showMedals = false;   // make sure MVP icon hidden
        }
        // logo
        var awayLogo = getView("awayTeamLogo") as UIImage;
        awayLogo.image = "Logo/a" + awayTeam.logoId;
        // name
        var awayName = getView("awayTeamName") as UILabel;
        awayName.text = awayTeam.teamName.ToString();
    }

    private void showStats(UIButton p_button)
    {
        // The name is split at its last delimiter: the prefix picks the side and the suffix is
        // parsed as the slot index, so "homeCard" plus delimiter plus 2 gives home slot 2; any
        // prefix other than "homeCard" reads from awayCards.
        var side = p_button.name.Substring(0, p_button.name.LastIndexOf(UIPageTable.DELIMITER));
        var index = int.Parse(p_button.name.Substring(p_button.name.LastIndexOf(UIPageTable.DELIMITER) + 1));
        PlayerCard card = null;
        if (side == "homeCard")
            card = homeCards[index] as PlayerCard;
        else
            card = awayCards[index] as PlayerCard;
        
        AttributePanel attributePanel = null;
        // Once added, the panel is the button's last child; if the last child is anything else,
        // the cast yields null and a new panel is made.
        attributePanel = p_button.getChildAt(p_button.numChildren - 1) as AttributePanel;
        
        if (null == attributePanel && null != card)
        {   // attriPanel not exist, create one
            attributePanel = new AttributePanel("UIData/AttributePanel250x350");
            attributePanel.setCard(card as PlayerCard);
            attributePanel.scale = .56f;
            attributePanel.visible = true;
            p_button.addElement(attributePanel);

            refreshPosition();
        }
        else if (null != card)
        {   // show the attriPanel if it already exist
            attributePanel.setCard(card);
            // Later flips toggle the existing panel on and off, setting the card again each time.
            attributePanel.visible = !attributePanel.visible;
        }
        else
        {
            // When that slot holds no card, any existing panel is hidden.
            if (attributePanel != null)
                attributePanel.visible = false;
        }
    }
    
    private void flipCard(UIButton p_button)
    {
        var cardFlip = p_button as CardFlip;
        if (null == cardFlip)
            return;

        cardFlip.flip();
    }

    /// <summary>
    /// Builds a slot-ordered array from either PlayerCards or raw hashtables (p_rawData true) and
    /// resets each card's mvp to 0. Each card is placed by its position. A second card with the
    /// same position overwrites the first, and a card with any other position is left out.
    /// </summary>
    private Array sortPlayerCards(Array p_cards, bool p_rawData)
    {
        var cardsInOrder = new Array();
        for (var i = 0; i < p_cards.Count; i++)
        {
            PlayerCard card = null;
            if (p_rawData)
            {
                card = new PlayerCard();
                card.assignVo(p_cards[i] as Hashtable);
            }
            else card = p_cards[i] as PlayerCard;
            card.mvp = 0;

            switch(card.position) {
                case BaseBasketballTeam.CENTER :
                    cardsInOrder[0] = card;
                    break;
                case BaseBasketballTeam.POWER_FORWARD :
                    cardsInOrder[1] = card;
                    break;
                case BaseBasketballTeam.SMALL_FORWARD :
                    cardsInOrder[2] = card;
                    break;
                case BaseBasketballTeam.POINT_GUARD :
                    cardsInOrder[4] = card;
                    break;
                case BaseBasketballTeam.SHOOTING_GUARD :
                    cardsInOrder[3] = card;
                    break;
            }
        }

        return cardsInOrder;
    }

    private void toPrev()
    {
        // Tells the game to go to the season state before this window is disposed.
        m_game.handleMessage(0, GameState.GOTO_SEASON);

        dispose();
    }
}
