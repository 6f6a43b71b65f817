using System;

/// <summary>
/// The stats of the PvP match being played.
/// </summary>
[Serializable]
public class PvpMatchStats
{
	public PvpMatchStats()
	{
	}
}
