using UnityScript.Lang;

/// <summary>
/// Same as GetAllCardState but hands over only the player cards of the lineup and the deck (the
/// player info and equipment screens choose a player from them), then goes to the state linked to
/// GET_PLAYER.
/// </summary>
[System.Serializable]
public class GetPlayerState : GetAllCardState
{
	public GetPlayerState() : base(GameState.GET_PLAYER)
	{
	}

	protected override Array cards(Deck p_deck)
	{
		Array all = p_deck.lineup.Concat(p_deck.deck);
		Array players = new Array();
		for (int i = 0; i < all.length; i++)
		{
			if (all[i] is PlayerCard)
				players.push(all[i]);
		}
		return players;
	}
}
