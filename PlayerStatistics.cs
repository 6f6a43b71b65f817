/// <summary>
/// Box score of one player, or of a whole team. Field goals include threes and dunks.
/// </summary>
[System.Serializable]
public class PlayerStatistics
{
	public int points;
	public int assists;
	public int attemptedFieldGoals;
	public int successfulFieldGoals;
	public int attemptedThreePointers;
	public int successfulThreePointers;
	public int attemptedDunks;
	public int successfulDunks;
	public int offensiveRebounds;
	public int defensiveRebounds;
	public int steals;
	public int blocks;

	public virtual void reset()
	{
		points = 0;
		assists = 0;
		attemptedFieldGoals = 0;
		successfulFieldGoals = 0;
		attemptedThreePointers = 0;
		successfulThreePointers = 0;
		attemptedDunks = 0;
		successfulDunks = 0;
		offensiveRebounds = 0;
		defensiveRebounds = 0;
		steals = 0;
		blocks = 0;
	}

	/// <summary>
	/// Counts a field goal try of p_points (2 or 3); a made one adds the points.
	/// </summary>
	public virtual void recordShot(int p_points, bool p_made, bool p_dunk)
	{
		attemptedFieldGoals++;
		if (3 == p_points)
		{
			attemptedThreePointers++;
		}
		if (p_dunk)
		{
			attemptedDunks++;
		}
		if (!p_made)
		{
			return;
		}
		successfulFieldGoals++;
		points += p_points;
		if (3 == p_points)
		{
			successfulThreePointers++;
		}
		if (p_dunk)
		{
			successfulDunks++;
		}
	}
}
