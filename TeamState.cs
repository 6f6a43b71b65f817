/// <summary>
/// Team state contract whose methods each receive the TeamStateMachine; execute also takes a double
/// alpha.
/// </summary>
public interface TeamState
{
	void enter(TeamStateMachine p_stateMachine);

	void execute(TeamStateMachine p_stateMachine, double p_alpha);

	void exit(TeamStateMachine p_stateMachine);

	void choosePlay(TeamStateMachine p_stateMachine);
}
