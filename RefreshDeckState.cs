/// <summary>
/// Reloads the lineup and deck cards from the server after the server reported a card out of
/// date, then goes to the state linked to REFRESH_DECK.
/// </summary>
[System.Serializable]
public class RefreshDeckState : GetDeckState
{
	public RefreshDeckState() : base(4, GameState.REFRESH_DECK)
	{
	}
}
