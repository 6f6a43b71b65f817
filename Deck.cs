/*
 * Keeps a user's cards in three Arrays, routed by each card's cardState: lineup (state 1), deck
 * (state 0 or 2) and storage (state 3). Server card hashtables enter through assignVo, assignType
 * and addCard, which build a concrete card by cardType and push it onto the matching list. Later
 * server data moves cards between lists (refreshCardStates, moveStorageCards), swaps updated
 * objects in by id (replaceCard, upateCard) or removes them. Removing or adding a storage card
 * copies the storage length into the user's storageCount. Views for display (stackDeck,
 * getDeckCards, getAllCards, sortDeck) order cards through bubble and insertion sorts built on the
 * needSortStrong and needSortNew comparators, while hasDoubles, canEvolve and findSimilarCards
 * scan the deck for cards sharing a baseId.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Deck
{
    [NonSerialized]
    private static int RECYCLE_SIZE = 5;
    
    /// <summary>
    /// Cards in state 0 or 2; mergeDeck rebuilds it ordered by type 4, 3, 2, then 1.
    /// </summary>
    private Array m_deck;
    private Array m_lineup;
    private Array m_storage;
    private User m_user;
    /// <summary>
    /// Number of deck slots getAllCards reports, set through size; it stays 0 until assigned.
    /// </summary>
    private int m_deckSize;
    private Hashtable m_apiData;
    /// <summary>
    /// Keyed by card id; checkNewCard only tests whether a key is present.
    /// </summary>
    private Hashtable m_newCards;
    private Dictionary<int, int> m_collectionHash;

    /// <summary>
    /// All lists start empty, so the find, sort and length reads work before any cards are
    /// assigned.
    /// </summary>
    public Deck(User p_user)
    {
        m_collectionHash = new Dictionary<int, int>();
        m_apiData = new Hashtable();
        m_newCards = new Hashtable();
        m_user = p_user;
        m_lineup = new Array();
        m_storage = new Array();
        m_deck = new Array();
    }
    
    /// <summary>
    /// Both "playerCardVos" and "gearCardVos" must hold ArrayLists. Player vos come before gear vos
    /// in the combined array, and p_type tells assignType which lists to reset first.
    /// </summary>
    public virtual void assignVo(Hashtable p_cards, int p_type){
        Array playerCards = (Array)(System.Array)(p_cards["playerCardVos"] as ArrayList).ToArray();
        Array gearCards = (Array)(System.Array)(p_cards["gearCardVos"] as ArrayList).ToArray();
        Array allCards = playerCards.Concat(gearCards);
        assignType(allCards, p_type);
    }
    
    /// <summary>
    /// p_hash maps a card id (parsed from the key's string form) to a new state. findCardById
    /// searches only the deck and lineup, so ids of storage cards are skipped after a "Card not
    /// found" log. Example: key "57" with value 3 for a deck card in state 2 removes it from
    /// m_deck, pushes it onto m_storage and sets its state to 3. Entries whose state is unchanged
    /// are skipped.
    /// </summary>
    public virtual void refreshCardStates(Hashtable p_hash){
        DictionaryEntry entry;
        int cardId;
        int newState = 0;
        Card card = null;
        Array source;
        Array target;
        foreach (object item in p_hash) {
            entry = (DictionaryEntry)item;
            cardId = UnityBuiltins.parseInt(entry.Key.ToString());
            newState = Convert.ToInt32(entry.Value);
            card = findCardById(cardId);
            if (null == card || card.cardState == newState) {
                continue;
            }
            source = null;
            target = null;
            int oldState = card.cardState;
            if (oldState == 1) {
                source = m_lineup;
            } else if (oldState == 2) {
                source = m_deck;
            } else if (oldState == 3) {
                source = m_storage;
            }
            if (newState == 1) {
                target = m_lineup;
            } else if (newState == 2) {
                target = m_deck;
            } else if (newState == 3) {
                target = m_storage;
            }
            source.Remove(card);
            target.push(card);
            card.cardState = newState;
        }
    }
    
    /// <summary>
    /// p_type only chooses which lists to clear: 0 or 3 storage, 1 lineup, 2 deck, 4 lineup and
    /// deck, 5 deck and storage; other values clear nothing. Each vo is then routed by its own
    /// cardState through addCard, not by p_type. For example, p_type 2 with a state 3 vo appends to
    /// storage without resetting it.
    /// </summary>
    public virtual void assignType(Array p_array, int p_type){
        if (p_type == 0 || p_type == 3) {
            m_storage = new Array();
        } else {
            if (p_type == 2) {
                m_deck = new Array();
            } else {
                if (p_type == 1) {
                    m_lineup = new Array();
                } else {
                    if (p_type == 4) {
                        m_lineup = new Array();
                        m_deck = new Array();
                    } else {
                        if (p_type == 5) {
                            m_deck = new Array();
                            m_storage = new Array();
                        }
                    }
                }
            }
        }
        for (int index = 0; index < p_array.length; index++) {
            addCard((p_array[index] as Hashtable));
        }
    }
    
    /// <summary>
    /// Scans the deck only and keeps deck order.
    /// </summary>
    public virtual Array getType(int p_type){
        Array result = new Array();
        for (int index = 0; index < m_deck.length; index++) {
            Card card = (m_deck[index] as Card);
            if (card.type == p_type) {
                result.push(card);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Returns at the first deck card of that type.
    /// </summary>
    public virtual bool hasType(int p_type){
        for (int index = 0; index < m_deck.length; index++) {
            Card card = (m_deck[index] as Card);
            if (card.type == p_type) {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Builds lineup, then exactly m_deckSize deck slots, then storage. Deck cards past m_deckSize
    /// are left out and missing ones are null. Example: size 5 with 3 deck cards gives the lineup,
    /// the 3 cards, 2 nulls, then storage.
    /// </summary>
    public virtual Array getAllCards(){
        Array result = new Array();
        int index = 0;
        while (m_lineup.length > index) {
            result.push(m_lineup[index]);
            index++;
        }
        index = 0;
        while (m_deckSize > index) {
            if (index < m_deck.length) {
                result.push(m_deck[index]);
            } else {
                result.push(null);
            }
            index++;
        }
        index = 0;
        while (m_storage.length > index) {
            result.push(m_storage[index]);
            index++;
        }
        return result;
    }
    
    /// <summary>
    /// Deck cards of type p_type are dropped and replaced wholesale by p_cards, and the other cards
    /// are grouped by type in deck order. card.type indexes groups, so deck cards must have types 1
    /// to 4.
    /// </summary>
    public virtual void mergeDeck(int p_type, Array p_cards){
        Array groups = new Array();
        groups[1] = new Array();
        groups[2] = new Array();
        groups[3] = new Array();
        groups[4] = new Array();
        // groups holds the caller's array itself, so the null stripping below also applies to the
        // group that is concatenated.
        groups[p_type] = p_cards;
        Card card = null;
        int index = 0;
        while (m_deck.length > index) {
            card = (m_deck[index] as Card);
            if (card.type != p_type) {
                Array group = (groups[card.type] as Array);
                group.push(card);
            }
            index++;
        }
        index = 0;
        while (p_cards.length > index) {
            card = (p_cards[index] as Card);
            if (null == card) {
                // This changes the caller's array. Stepping index back rechecks the element that
                // shifted into this slot.
                p_cards.RemoveAt(index);
                index--;
            }
            index++;
        }
        // Rebuilt as players (4), gear (3), type 2, then type 1.
        m_deck = new Array();
        m_deck = m_deck.Concat((groups[4] as Array));
        m_deck = m_deck.Concat((groups[3] as Array));
        m_deck = m_deck.Concat((groups[2] as Array));
        m_deck = m_deck.Concat((groups[1] as Array));
    }
    
    /// <summary>
    /// Removes the same object from all three lists and resyncs storageCount, so a card's current
    /// state doesn't need to be known.
    /// </summary>
    public virtual void removeCard(Card p_card){
        m_deck.Remove(p_card);
        m_lineup.Remove(p_card);
        m_storage.Remove(p_card);
        m_user.storageCount = m_storage.length;
    }
    
    /// <summary>
    /// Matches by id in deck, lineup, then storage order, and removes only the first match. Only
    /// the storage branch resyncs storageCount, because the other lists don't affect it.
    /// </summary>
    public virtual void removeCard(int p_cardId){
        Card card = null;
        foreach (object item in m_deck) {
            card = (item as Card);
            if (card.id == p_cardId) {
                m_deck.Remove(card);
                return;
            }
        }
        foreach (object item in m_lineup) {
            card = (item as Card);
            if (card.id == p_cardId) {
                m_lineup.Remove(card);
                return;
            }
        }
        foreach (object item in m_storage) {
            card = (item as Card);
            if (card.id == p_cardId) {
                m_storage.Remove(card);
                m_user.storageCount = m_storage.length;
                break;
            }
        }
    }
    
    /// <summary>
    /// Reads ids from BaseService.apiData["cardsFromStorageToDeck"] and moves each storage card to
    /// the deck with state 2. The inner while skips null entries. If an id isn't in storage, it
    /// returns false at once, and cards moved earlier stay moved. Example: [12, null, 40] moves 12,
    /// skips the null, moves 40 and returns true.
    /// </summary>
    public virtual bool moveStorageCards(){
        Array cardIds = (BaseService.apiData["cardsFromStorageToDeck"] as Array);
        for (int index = 0; index < cardIds.length; index++) {
            while (null == cardIds[index]) {
                index++;
                if (index >= cardIds.length) {
                    break;
                }
            }
            if (index >= cardIds.length) {
                break;
            }
            int cardId = UnityBuiltins.parseInt(cardIds[index].ToString());
            Card card = findStorageCardById(cardId);
            if (null == card) {
                return false;
            }
            removeCard(card);
            m_deck.push(card);
            card.cardState = 2;
        }
        return true;
    }
    
    /// <summary>
    /// Groups deck cards that pass the filter (0 means all) into stacks sharing baseId, generation
    /// and type. Type 4 cards always get a stack of their own. It works on a copy, so m_deck is
    /// untouched, and shift takes cards from the front, so each stack starts with its earliest deck
    /// card. Example: gear A gen 1, player P, gear A gen 1 gives [[A, A], [P]] before sorting.
    /// </summary>
    public virtual Array stackDeck(int p_filter, int p_sort, bool p_isDeck){
        Card card = null;
        // Reading storage sorts m_storage by id in place.
        Array storageCards = storage;
        Array remaining = m_deck.Concat(new Array());
        Array stacks = new Array();
        Array stack;
        while (remaining.length > 0) {
            card = (remaining.shift() as Card);
            if (card.type == p_filter || p_filter == 0) {
                int baseId = card.baseId;
                int generation = card.generation;
                int type = card.type;
                stack = new Array();
                stack.push(card);
                if (card.type != 4) {
                    for (int index = 0; index < remaining.length; index++) {
                        Card other = (remaining[index] as Card);
                        if (other.baseId == baseId && other.generation == generation && other.type == type) {
                            stack.push(other);
                            remaining.RemoveAt(index);
                            index--;
                        }
                    }
                }
                stacks.push(stack);
            }
        }
        // Sorting compares each stack by its first card.
        sortDeck(stacks, p_sort, p_isDeck);
        // Storage is added after sorting, so it keeps its id order. A null separator comes first,
        // then at most 10 storage cards, each in a one-card stack.
        int storageShown = Mathf.Min(10, storageCards.length);
        if (storageShown > 0) {
            stacks.push(null);
            for (int index = 0; index < storageShown; index++) {
                stack = new Array();
                stack.push(storageCards[index]);
                stacks.push(stack);
            }
        }
        return stacks;
    }
    
    public virtual Array stackDeck(){
        return stackDeck(0, 0, false);
    }
    
    /// <summary>
    /// Concat returns a new array, so m_deck is replaced. Added cards keep whatever cardState they
    /// already have.
    /// </summary>
    public virtual void addCardsToDeck(Array p_array){
        m_deck = m_deck.Concat(p_array);
    }
    
    /// <summary>
    /// Same filter as stackDeck, but with no grouping and no storage entries; the result holds
    /// plain cards.
    /// </summary>
    public virtual Array getDeckCards(int p_filter, int p_sort, bool p_isDeck){
        Card card = null;
        Array storageCards = storage;
        Array remaining = m_deck.Concat(new Array());
        Array result = new Array();
        while (remaining.length > 0) {
            card = (remaining.shift() as Card);
            if (card.type == p_filter || p_filter == 0) {
                result.push(card);
            }
        }
        sortDeck(result, p_sort, p_isDeck);
        return result;
    }
    
    /// <summary>
    /// Removes non-matching cards from the caller's array in place. Stepping index back compensates
    /// for the shift after each removal.
    /// </summary>
    public virtual void filterCards(Array p_array, int p_filter){
        for (int index = 0; index < p_array.length; index++) {
            Card card = (p_array[index] as Card);
            if (card.type != p_filter && p_filter != 0) {
                p_array.Remove(card);
                index--;
            }
        }
    }
    
    /// <summary>
    /// States 0 and 2 go to the deck. A state outside 0 to 3 yields a card that is returned but
    /// stored in no list.
    /// </summary>
    public virtual Card addCard(Hashtable p_cardVo){
        Card card = createCard(p_cardVo);
        int state = card.cardState;
        if (state == 0 || state == 2) {
            m_deck.push(card);
        } else if (state == 1) {
            m_lineup.push(card);
        } else if (state == 3) {
            m_storage.push(card);
        }
        m_user.storageCount = m_storage.length;
        return card;
    }
    
    /// <summary>
    /// Static factory: cardType 1 gives a management card, 2 skill boost, 3 gear and 4 player;
    /// cardType must be 1 to 4. The card fills its own fields from the vo.
    /// </summary>
    public static Card instantiateCard(Hashtable p_object){
        Card card = null;
        int cardType = UnityBuiltins.parseInt(p_object["cardType"].ToString());
        if (cardType == 1) {
            card = new UserManagementCard();
        } else if (cardType == 4) {
            card = new UserPlayerCard();
        } else if (cardType == 3) {
            card = new UserGearCard();
        } else if (cardType == 2) {
            card = new UserSkillBoostCard();
        }
        card.assignVo(p_object);
        return card;
    }
    
    /// <summary>
    /// Instance copy of instantiateCard's mapping, used by addCard.
    /// </summary>
    public virtual Card createCard(Hashtable p_object){
        Card card = null;
        int cardType = UnityBuiltins.parseInt(p_object["cardType"].ToString());
        if (cardType == 1) {
            card = new UserManagementCard();
        } else if (cardType == 4) {
            card = new UserPlayerCard();
        } else if (cardType == 3) {
            card = new UserGearCard();
        } else if (cardType == 2) {
            card = new UserSkillBoostCard();
        }
        card.assignVo(p_object);
        return card;
    }
    
    /// <summary>
    /// Bubble sort by ascending id in place, repeating passes until one makes no swap. It runs on
    /// every read of storage.
    /// </summary>
    private void sortStorage(){
        bool sorted = false;
        while (!sorted) {
            sorted = true;
            for (int index = 0; index < m_storage.length - 1; index++) {
                Card current = (m_storage[index] as Card);
                Card next = (m_storage[index + 1] as Card);
                if (current.id > next.id) {
                    Card swap = current;
                    m_storage[index] = next;
                    m_storage[index + 1] = swap;
                    sorted = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Applies the i-th vo to the i-th lineup card, so both must be in the same order, and the
    /// lineup must have at least as many cards as p_players. Existing card objects are updated, not
    /// replaced.
    /// </summary>
    public virtual void updateLineup(Array p_players){
        for (int index = 0; index < p_players.length; index++) {
            Hashtable playerVo = (p_players[index] as Hashtable);
            (m_lineup[index] as PlayerCard).assignVo(playerVo);
        }
    }
    
    /// <summary>
    /// Only type 4 deck cards whose subtype equals p_pos; the lineup is not searched.
    /// </summary>
    public virtual Array findPosition(int p_pos){
        Array result = new Array();
        for (int index = 0; index < m_deck.length; index++) {
            Card card = (m_deck[index] as Card);
            if (card.type == 4 && card.subtype == p_pos) {
                result.Push(card);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Matches by id, not by reference, in the deck then the lineup; storage is not searched. The
    /// returned instance can differ from p_card.
    /// </summary>
    public virtual Card findCard(Card p_card){
        int index = 0;
        while (m_deck.length > index) {
            Card card = (m_deck[index] as Card);
            if (card.id == p_card.id) {
                return card;
            }
            index++;
        }
        index = 0;
        while (m_lineup.length > index) {
            Card card = (m_lineup[index] as Card);
            if (card.id == p_card.id) {
                return card;
            }
            index++;
        }
        Debug.Log("Card not found");
        return null;
    }
    
    /// <summary>
    /// Searches deck then lineup, tolerating null lists. refreshCardStates relies on this to locate
    /// cards.
    /// </summary>
    public virtual Card findCardById(int p_id){
        int index = 0;
        Card card = null;
        if (null != m_deck) {
            index = 0;
            while (m_deck.length > index) {
                card = (m_deck[index] as Card);
                if (card.id == p_id) {
                    return card;
                }
                index++;
            }
        }
        if (null != m_lineup) {
            index = 0;
            while (m_lineup.length > index) {
                card = (m_lineup[index] as Card);
                if (card.id == p_id) {
                    return card;
                }
                index++;
            }
        }
        Debug.Log("Card not found");
        return null;
    }
    
    /// <summary>
    /// Storage-only lookup used by moveStorageCards to check that each id is really in storage.
    /// </summary>
    public virtual Card findStorageCardById(int p_id){
        if (null != m_storage) {
            for (int index = 0; index < m_storage.length; index++) {
                Card card = (m_storage[index] as Card);
                if (card.id == p_id) {
                    return card;
                }
            }
        }
        Debug.Log("Card not found");
        return null;
    }
    
    /// <summary>
    /// Dispatches on p_card's state; cards in state 0 or 3 are not replaced anywhere.
    /// </summary>
    public virtual void replaceCard(Card p_card){
        if (p_card.cardState == 2) {
            replaceCardDeck(p_card);
        }
        if (p_card.cardState == 1) {
            replaceCardLineup(p_card);
        }
    }
    
    /// <summary>
    /// Swaps in the new object at the old one's index, so lineup order is kept.
    /// </summary>
    public virtual void replaceCardLineup(Card p_card){
        for (int index = 0; index < m_lineup.length; index++) {
            Card card = (m_lineup[index] as Card);
            if (card.id == p_card.id) {
                m_lineup[index] = p_card;
                break;
            }
        }
    }
    
    /// <summary>
    /// Same in-place swap by id for the deck.
    /// </summary>
    public virtual void replaceCardDeck(Card p_card){
        for (int index = 0; index < m_deck.length; index++) {
            Card card = (m_deck[index] as Card);
            if (card.id == p_card.id) {
                m_deck[index] = p_card;
                break;
            }
        }
    }
    
    /// <summary>
    /// Returns null for types other than 3 and 4, so callers must handle null.
    /// </summary>
    public virtual Array findSimilarCards(Card p_card){
        Array result = null;
        if (p_card.type == 4) {
            result = findSimilarPlayerCards((p_card as PlayerCard));
        }
        if (p_card.type == 3) {
            result = findSimilarGear((p_card as GearCard));
        }
        return result;
    }
    
    /// <summary>
    /// Gear of generation 3 or more gets an empty result. Otherwise it returns deck cards with the
    /// same baseId, a generation below 3 and a different id.
    /// </summary>
    private Array findSimilarGear(GearCard p_card){
        Array result = new Array();
        if (p_card.generation >= 3) {
            return result;
        }
        for (int index = 0; index < m_deck.length; index++) {
            Card card = (m_deck[index] as Card);
            if (card != p_card && card.baseId == p_card.baseId && card.generation < 3 && card.id != p_card.id) {
                result.push(card);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Collects deck cards with the same baseId (only while the player's generation is below 4),
    /// plus deck gear that canPowerPlayerGear accepts for this player.
    /// </summary>
    private Array findSimilarPlayerCards(PlayerCard p_card){
        Array result = new Array();
        for (int index = 0; index < m_deck.length; index++) {
            Card card = (m_deck[index] as Card);
            if (card != p_card && card.id != p_card.id && card.baseId == p_card.baseId && p_card.generation < 4) {
                result.push(card);
            }
            PlayerCard player = (p_card as PlayerCard);
            if (card.type == 3 && canPowerPlayerGear(player, (card as GearCard))) {
                result.push(card);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Checks the deck only, not the lineup.
    /// </summary>
    public virtual bool hasDoubles(Card p_card){
        return hasDoubles(p_card, false);
    }
    
    public virtual void collectDoubles(){
    }
    
    public virtual void collectDoubles(bool p_checkLineup){
    }
    
    /// <summary>
    /// True when the deck holds another card with the same baseId that is a player (and p_card's
    /// generation is below 4) or gear below generation 3, or, for a player p_card, gear it can
    /// power. Gear of generation 3 or more returns false at once. Example: a gen 2 player with a
    /// same-baseId deck player returns true. At gen 4 that match is ignored, but the gear check can
    /// still return true.
    /// </summary>
    public virtual bool hasDoubles(Card p_card, bool p_checkLineup){
        if (p_card.type == 3 && p_card.generation >= 3) {
            return false;
        }
        int index = 0;
        Card card;
        while (m_deck.length > index) {
            card = (m_deck[index] as Card);
            if (card != p_card && card.baseId == p_card.baseId) {
                if (card.type == 4) {
                    if (p_card.generation < 4) {
                        return true;
                    }
                } else if (card.type == 3 && card.generation < 3) {
                    return true;
                }
            }
            if (p_card.type == 4 && card.type == 3) {
                PlayerCard player = (p_card as PlayerCard);
                GearCard gear = (card as GearCard);
                if (canPowerPlayerGear(player, gear)) {
                    return true;
                }
            }
            index++;
        }
        // With p_checkLineup, any lineup card with the same baseId counts, with no generation
        // check.
        if (p_checkLineup) {
            index = 0;
            while (m_lineup.length > index) {
                card = (m_lineup[index] as PlayerCard);
                if (card.baseId == p_card.baseId) {
                    return true;
                }
                index++;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Gear subtype picks the slot: 1 head, 2 arms, 3 shoes. It is true only when that slot is
    /// filled, both the equipped gear and the candidate are below generation 3, and their baseIds
    /// match. Example: arms gear gen 1 with baseId 30 against an equipped armsCard gen 2 with
    /// baseId 30 gives true; if the armsCard is gen 3, it gives false.
    /// </summary>
    private bool canPowerPlayerGear(PlayerCard p_player, GearCard p_gear){
        if (p_gear.generation >= 3) {
            return false;
        }
        GearCard equipped = null;
        int slot = p_gear.subtype;
        if (slot == 1) {
            equipped = p_player.headCard;
        } else if (slot == 2) {
            equipped = p_player.armsCard;
        } else if (slot == 3) {
            equipped = p_player.shoesCard;
        }
        if (null != equipped) {
            if (equipped.generation >= 3) {
                return false;
            }
            if (equipped.baseId == p_gear.baseId) {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Compares against deck players of the same subtype: a higher tier wins, or an equal tier with
    /// a higher rating. p_card itself compares equal, so it never counts.
    /// </summary>
    public virtual bool hasBetterPlayerCard(PlayerCard p_card){
        Array candidates = findPosition(p_card.subtype);
        PlayerCard candidate = null;
        for (int index = 0; index < candidates.length; index++) {
            candidate = (candidates[index] as PlayerCard);
            if (candidate.tier > p_card.tier || candidate.tier == p_card.tier && candidate.rating > p_card.rating) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Five slots ordered by position 2, 5, 1, 4, 3. Slots with no lineup player keep the number 1
    /// as a placeholder, so callers must type-check entries. If two players share a position, the
    /// later one wins.
    /// </summary>
    public virtual Array sortedLineup{
        get{
            if (null == m_lineup) {
                return null;
            }
            Array sorted = new Array();
            sorted[0] = 1;
            sorted[1] = 1;
            sorted[2] = 1;
            sorted[3] = 1;
            sorted[4] = 1;
            for (int index = 0; index < m_lineup.length; index++) {
                PlayerCard player = (m_lineup[index] as PlayerCard);
                int position = player.position;
                if (position == 2) {
                    sorted[0] = player;
                } else if (position == 5) {
                    sorted[1] = player;
                } else if (position == 1) {
                    sorted[2] = player;
                } else if (position == 4) {
                    sorted[3] = player;
                } else if (position == 3) {
                    sorted[4] = player;
                }
            }
            return sorted;
        }
    }
    
    /// <summary>
    /// Integer mean of the first five lineup ratings, so the lineup needs at least five
    /// PlayerCards. Example: 80, 82, 75, 90, 71 sum to 398, and 398 / 5 gives 79. It returns -1
    /// when there is no lineup.
    /// </summary>
    public virtual int lineupRating{
        get{
            if (null == m_lineup) {
                return -1;
            }
            Array lineupCards = m_lineup;
            int rating = 0;
            int total = 0;
            for (int index = 0; index < 5; index++) {
                rating = (lineupCards[index] as PlayerCard).rating;
                total += rating;
            }
            total /= 5;
            return total;
        }
    }
    
    /// <summary>
    /// A Hashtable returns null for a missing key, so absent ids give false.
    /// </summary>
    public virtual bool checkNewCard(Card p_card){
        return null != m_newCards[p_card.id];
    }

    public virtual Hashtable apiData{
        get{
            return m_apiData;
        }
    }
    
    public virtual Array lineup{
        get{
            return m_lineup;
        }
        set{
            m_lineup = value;
        }
    }
    
    public virtual Array deck{
        get{
            return m_deck;
        }
    }
    
    /// <summary>
    /// Each read re-sorts storage by id in place before returning it.
    /// </summary>
    public virtual Array storage{
        get{
            if (null != m_storage) {
                sortStorage();
            }
            return m_storage;
        }
    }
    
    public virtual int size{
        get{
            return m_deckSize;
        }
        set{
            m_deckSize = value;
        }
    }
    
    public virtual Hashtable newCards{
        get{
            return m_newCards;
        }
    }
    
    /// <summary>
    /// Sorts in place: 2 newest first, 0 strongest first, 1 weakest first, 3 cards with doubles
    /// first; other values leave the order unchanged. It accepts both cards and stacks.
    /// </summary>
    public virtual void sortDeck(Array p_array, int p_sortType, bool p_isDeck){
        if (p_sortType == 2) {
            sortNewest(p_array, true);
        } else if (p_sortType == 0) {
            sortStrongest(p_array, true);
        } else if (p_sortType == 1) {
            sortStrongest(p_array, false);
        } else if (p_sortType == 3) {
            sortEvolveable(p_array, true, p_isDeck);
        }
    }
    
    /// <summary>
    /// Types 2 and 3 sort in place and return the same array. Types 0 and 1 return new arrays from
    /// the insertion sorts, leave p_array unchanged, and expect plain cards, not stacks. Other
    /// values return an empty Array.
    /// </summary>
    public virtual Array sortDeck(Array p_array, int p_sortType){
        Array result = new Array();
        if (p_sortType == 2) {
            sortNewest(p_array, true);
            result = p_array;
        } else if (p_sortType == 0) {
            result = (Array)(System.Array)sortStrong(p_array).ToArray();
        } else if (p_sortType == 1) {
            result = (Array)(System.Array)sortWeak(p_array).ToArray();
        } else if (p_sortType == 3) {
            sortEvolveable(p_array, true, false);
            result = p_array;
        }
        return result;
    }
    
    /// <summary>
    /// Splits entries into those whose hasDoubles result (lineup included when not p_isDeck) equals
    /// p_direction and the rest, sorts both strongest first, and puts the matches in front. Null
    /// entries are skipped and stay with the rest. Example: [A, B, C] with only B matching becomes
    /// [B] followed by A and C sorted.
    /// </summary>
    public virtual void sortEvolveable(Array p_array, bool p_direction, bool p_isDeck){
        Array matching = new Array();
        for (int index = 0; index < p_array.length; index++) {
            Array stack = (p_array[index] as Array);
            Card card = null;
            bool isStack = false;
            if (null != stack) {
                card = (stack[0] as Card);
                isStack = true;
            } else {
                card = (p_array[index] as Card);
            }
            if (null == card) {
                continue;
            }
            bool matches = hasDoubles(card, !p_isDeck);
            matches = !p_direction ? !matches : matches;
            if (matches) {
                if (isStack) {
                    matching.push(stack);
                    p_array.Remove(stack);
                } else {
                    matching.push(card);
                    p_array.Remove(card);
                }
                index--;
            }
        }
        sortStrongest(matching, true);
        sortStrongest(p_array, true);
        while (matching.length > 0) {
            // Popping from the end while unshifting keeps the matches in their sorted order.
            p_array.unshift(matching.pop());
        }
    }
    
    /// <summary>
    /// Bubble sort until a pass makes no swap. A pair is compared by first cards when both entries
    /// are stacks, otherwise as cards. Pairs with a null or a mixed stack and card are skipped, so
    /// entries never move across them, and a null separator stays a boundary.
    /// </summary>
    private void sortNewest(Array p_array, bool p_direction){
        bool swapped = true;
        bool needSwap = false;
        while (swapped) {
            swapped = false;
            for (int index = 0; index < p_array.length - 1; index++) {
                Array firstStack = (p_array[index] as Array);
                Array secondStack = (p_array[index + 1] as Array);
                Card first = null;
                Card second = null;
                if (null != firstStack && null != secondStack) {
                    first = (firstStack[0] as Card);
                    second = (secondStack[0] as Card);
                } else {
                    first = (p_array[index] as Card);
                    second = (p_array[index + 1] as Card);
                }
                if (null == first || null == second) {
                    continue;
                }
                needSwap = needSortNew(first, second, p_direction);
                if (needSwap) {
                    if (null != firstStack && null != secondStack) {
                        p_array[index] = secondStack;
                        p_array[index + 1] = firstStack;
                    } else {
                        p_array[index] = second;
                        p_array[index + 1] = first;
                    }
                    swapped = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Same bubble pass as sortNewest, but with needSortStrong as the swap test.
    /// </summary>
    private void sortStrongest(Array p_array, bool p_direction){
        bool swapped = true;
        bool needSwap = false;
        while (swapped) {
            swapped = false;
            for (int index = 0; index < p_array.length - 1; index++) {
                Array firstStack = (p_array[index] as Array);
                Array secondStack = (p_array[index + 1] as Array);
                Card first = null;
                Card second = null;
                if (null != firstStack && null != secondStack) {
                    first = (firstStack[0] as Card);
                    second = (secondStack[0] as Card);
                } else {
                    first = (p_array[index] as Card);
                    second = (p_array[index + 1] as Card);
                }
                if (null == first || null == second) {
                    continue;
                }
                needSwap = needSortStrong(first, second, p_direction);
                if (needSwap) {
                    if (null != firstStack && null != secondStack) {
                        p_array[index] = secondStack;
                        p_array[index + 1] = firstStack;
                    } else {
                        p_array[index] = second;
                        p_array[index + 1] = first;
                    }
                    swapped = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Like the other key helpers, returns true when the pair should swap: with p_direction true,
    /// when the second has the higher tier, giving descending order. Equal values return false so
    /// the next key decides.
    /// </summary>
    private bool sortTier(Card p_card0, Card p_card1, bool p_direction){
        if (p_card1.tier == p_card0.tier) {
            return false;
        }
        bool higher = p_card1.tier > p_card0.tier;
        return !p_direction ? !higher : higher;
    }
    
    private bool sortGeneration(Card p_card0, Card p_card1, bool p_direction){
        if (p_card1.generation == p_card0.generation) {
            return false;
        }
        bool higher = p_card1.generation > p_card0.generation;
        return !p_direction ? !higher : higher;
    }
    
    private bool sortRating(PlayerCard p_card0, PlayerCard p_card1, bool p_direction){
        if (p_card1.rating == p_card0.rating) {
            return false;
        }
        bool higher = p_card1.rating > p_card0.rating;
        return !p_direction ? !higher : higher;
    }
    
    /// <summary>
    /// Only the first character of each name is compared.
    /// </summary>
    private bool sortAlphabetical(Card p_card0, Card p_card1, bool p_direction){
        if (p_card1.name[0] == p_card0.name[0]) {
            return false;
        }
        bool higher = p_card1.name[0] > p_card0.name[0];
        return !p_direction ? !higher : higher;
    }
    
    /// <summary>
    /// Compares createDate; with p_direction true, newer cards move ahead.
    /// </summary>
    private bool sortNewest(Card p_card0, Card p_card1, bool p_direction){
        if (p_card1.createDate == p_card0.createDate) {
            return false;
        }
        bool newer = p_card1.createDate > p_card0.createDate;
        return !p_direction ? !newer : newer;
    }
    
    /// <summary>
    /// On equal createDate, it falls back to strongest first, whatever p_direction is.
    /// </summary>
    private bool needSortNew(Card p_card0, Card p_card1, bool p_direction){
        if (sortNewest(p_card0, p_card1, p_direction) || p_card0.createDate == p_card1.createDate && needSortStrong(p_card0, p_card1, true)) {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Key order: players (type 4) move ahead of other types in either direction. Within one type
    /// it compares tier, then generation, then rating and first letter for players, or first letter
    /// for gear. Two different non-player types never swap, so they keep their relative order.
    /// Example: two tier 2 gen 1 players rated 70 then 85, with direction true, swap so 85 comes
    /// first.
    /// </summary>
    private bool needSortStrong(Card p_card0, Card p_card1, bool p_direction){
        if (p_card1.type != p_card0.type && p_card1.type == 4) {
            return true;
        }
        if (p_card1.type == p_card0.type && sortTier(p_card0, p_card1, p_direction)) {
            return true;
        }
        if (p_card1.type == p_card0.type && p_card1.tier == p_card0.tier && sortGeneration(p_card0, p_card1, p_direction)) {
            return true;
        }
        if (p_card1.type == p_card0.type && p_card1.tier == p_card0.tier && p_card1.generation == p_card0.generation) {
            if (p_card1.type == 4 && p_card0.type == 4) {
                if (sortRating((p_card0 as PlayerCard), (p_card1 as PlayerCard), p_direction)) {
                    return true;
                }
                if ((p_card1 as PlayerCard).rating == (p_card0 as PlayerCard).rating && p_card1.name != p_card0.name && sortAlphabetical(p_card0, p_card1, p_direction)) {
                    return true;
                }
            } else {
                if (p_card1.type == 3 && p_card0.type == 3 && p_card1.name != p_card0.name && sortAlphabetical(p_card0, p_card1, p_direction)) {
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Insertion sort into a new list, strongest first. Each card scans from the end and goes after
    /// the first entry it should follow. Gear goes after any card of another type. Within a type,
    /// it goes after a higher tier, a higher generation at equal tier, or a larger baseId at equal
    /// tier and generation. If no entry fits, it goes to the front. Example: [P tier 3] plus a tier
    /// 2 player gives [P3, P2].
    /// </summary>
    private ArrayList sortStrong(Array p_array){
        ArrayList result = new ArrayList();
        if (p_array.length > 0 && null != p_array[0]) {
            result.Add(p_array[0]);
        }
        for (int index = 1; index < p_array.length; index++) {
            Card card = (Card)p_array[index];
            bool insertAtStart = true;
            for (int position = result.Count - 1; position >= 0; position--) {
                Card other = (Card)result[position];
                if (card.type != other.type && card.type == 3) {
                    result.Insert(position + 1, card);
                    insertAtStart = false;
                    break;
                }
                if (card.type == other.type && other.tier > card.tier) {
                    result.Insert(position + 1, card);
                    insertAtStart = false;
                    break;
                }
                if (card.type == other.type && card.tier == other.tier && other.generation > card.generation) {
                    result.Insert(position + 1, card);
                    insertAtStart = false;
                    break;
                }
                if (card.type == other.type && card.tier == other.tier && card.generation == other.generation && other.baseId > card.baseId) {
                    result.Insert(position + 1, card);
                    insertAtStart = false;
                    break;
                }
            }
            if (insertAtStart) {
                result.Insert(0, card);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Mirror of sortStrong, weakest first: it scans from the front and inserts before the first
    /// entry with a higher tier, generation or baseId of the same type. Players go before the first
    /// entry of another type, gear skips past them, and a card with no match is appended. Example:
    /// [P tier 2] plus a tier 1 player gives [P1, P2].
    /// </summary>
    private ArrayList sortWeak(Array p_array){
        ArrayList result = new ArrayList();
        if (p_array.length > 0 && null != p_array[0]) {
            result.Add(p_array[0]);
        }
        for (int index = 1; index < p_array.length; index++) {
            Card card = (Card)p_array[index];
            bool appendAtEnd = true;
            for (int position = 0; position < result.Count; position++) {
                Card other = (Card)result[position];
                if (card.type != other.type) {
                    if (card.type == 3) {
                        continue;
                    }
                    if (card.type == 4) {
                        result.Insert(position, card);
                        appendAtEnd = false;
                        break;
                    }
                }
                if (card.type == other.type && other.tier > card.tier) {
                    result.Insert(position, card);
                    appendAtEnd = false;
                    break;
                }
                if (card.type == other.type && card.tier == other.tier && other.generation > card.generation) {
                    result.Insert(position, card);
                    appendAtEnd = false;
                    break;
                }
                if (card.type == other.type && card.tier == other.tier && card.generation == other.generation && other.baseId > card.baseId) {
                    result.Insert(position, card);
                    appendAtEnd = false;
                    break;
                }
            }
            if (appendAtEnd) {
                result.Add(card);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Replaces the object with the same id in the deck first, else in the lineup, skipping null
    /// entries; storage is not searched.
    /// </summary>
    public virtual void upateCard(Card p_card){
        int index = 0;
        Card card = null;
        Debug.Log(("===========Update ID:" + p_card.id));
        index = 0;
        while (m_deck.length > index) {
            card = (m_deck[index] as Card);
            if (card != null && card.id == p_card.id) {
                m_deck[index] = p_card;
                Debug.Log(("===========Has been updated:" + card.id));
                return;
            }
            index++;
        }
        index = 0;
        while (m_lineup.length > index) {
            card = (m_lineup[index] as Card);
            if (card != null && card.id == p_card.id) {
                m_lineup[index] = p_card;
                break;
            }
            index++;
        }
    }
    
    /// <summary>
    /// Counts other deck cards with the same baseId and generation that are not in state 1, and
    /// needs at least one. Gear of generation 3 or more fails at once. A player also needs a
    /// generation below 4 and a level that has reached maxLevel. Example: a gen 2 player at level
    /// 30 of 30 with one match gives true; at level 29 it gives false.
    /// </summary>
    public virtual bool canEvolve(Card p_card){
        Card card = p_card;
        Array deckCards = m_deck;
        int matchCount = 0;
        if (card.type == 3 && card.generation >= 3) {
            return false;
        }
        for (int index = 0; index < deckCards.length; index++) {
            Card other = (Card)deckCards[index];
            if (card != other && card.baseId == other.baseId && card.generation == other.generation && other.cardState != 1) {
                matchCount++;
            }
        }
        if (matchCount > 0) {
            bool evolvable = true;
            if (card.type == 4) {
                PlayerCard player = (card as PlayerCard);
                if (player.generation >= 4 || player.level < player.maxLevel) {
                    evolvable = false;
                }
            }
            if (evolvable) {
                return true;
            }
        }
        return false;
    }
}
