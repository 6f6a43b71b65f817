/// <summary>
/// Serializable set of task states, with NoStatus as its own separate value.
/// </summary>
[System.Serializable]
public enum TaskStatus
{
	NotStarted,
	Ongoing,
	Completed,
	Received,
	NoStatus
}
