/// <summary>
/// Reloads the lineup cards from the server, then goes to the state linked to GET_LINEUP.
/// </summary>
[System.Serializable]
public class GetLineupState : GetDeckState
{
	public GetLineupState() : base(1, GameState.GET_LINEUP)
	{
	}
}
