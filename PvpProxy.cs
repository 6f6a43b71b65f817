using System;

/// <summary>
/// Holds the PvP match being played for the states that start it.
/// </summary>
[Serializable]
public class PvpProxy
{
	[NonSerialized]
	private static PvpMatchStats s_matchStats;

	public static PvpMatchStats matchStats
	{
		get { return s_matchStats; }
		set { s_matchStats = value; }
	}
}
