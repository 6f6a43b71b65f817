/// <summary>
/// Reloads the deck cards (not the lineup or storage) from the server, then goes to the state
/// linked to REFRESH_DECK_CARD.
/// </summary>
[System.Serializable]
public class RefreshDeckCardState : GetDeckState
{
	public RefreshDeckCardState() : base(2, GameState.REFRESH_DECK_CARD)
	{
	}
}
